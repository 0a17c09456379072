/*
 * Holds a report's pages in order, starting with an empty list.
 */
using System.Collections.Generic;

namespace Assets.Scripts.App.Module.Home
{
    /// <summary>
    /// 报表信息：保存时生成（整体图、每个窗型图各一页），生成报表时每页提交一组 metas
    /// </summary>
    public class ReportInfo
    {
        public List<ReportPage> Pages = new List<ReportPage>();
    }
}
