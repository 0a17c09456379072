/*
 * Pairs a projected point with a mullion bar and a list of further items of the same type, so
 * entries can nest; the constructor stores all three references without copying the list.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// InfoLabel投影立柱信息
    /// </summary>
    public class InfoLabelMullionItem
    {
        public UnitPoint ProjectPt;
        public MullionBar MullionBar;

        public List<InfoLabelMullionItem> InfoLabelMullionList;

        public InfoLabelMullionItem(UnitPoint projectPt, MullionBar mullionBar, List<InfoLabelMullionItem> infoLabelMullionList)
        {
            this.ProjectPt = projectPt;
            MullionBar = mullionBar;
            InfoLabelMullionList = infoLabelMullionList;
        }
    }
}
