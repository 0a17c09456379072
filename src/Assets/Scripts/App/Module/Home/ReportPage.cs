/*
 * Plain data for one report page; every field starts as null.
 */
namespace Assets.Scripts.App.Module.Home
{
    /// <summary>
    /// 报表的一页：名称、图片地址、型号、描述
    /// </summary>
    public class ReportPage
    {
        public string Name;
        public string ImageUrl;
        public string Model;
        public string Description;
    }
}
