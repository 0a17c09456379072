/*
 * Collects LWPOLYLINE entities from the ENTITIES section. Each group code 0 record becomes an
 * entity whose constructor consumes pairs up to the next code 0, and that pair drives the next
 * loop pass.
 */
using System.Collections.Generic;

namespace DXFReader
{
    /// <summary>
    /// ENTITIES 段：存放读到的轻量多段线（LWPOLYLINE），其他实体跳过
    /// </summary>
    public class ENTITIES
    {
        public ENTITIES()
        {
        }

        public List<LWPOLYLINE> LWPOLYLINEList { get; } = new List<LWPOLYLINE>();

        /// <summary>
        /// 从段内第一个实体（组码 0）读到 ENDSEC，返回 ENDSEC 那个属性（文件尾为 null）
        /// </summary>
        public Property Read(ILoader dxfData, Property prop)
        {
            Property p = prop;
            while (p != null && !(p.Code == 0 && Is(p, "ENDSEC")))
            {
                // Pairs that come before the first code 0 are skipped one by one.
                if (p.Code != 0)
                {
                    p = dxfData.Next();
                    continue;
                }
                Entity entity;
                if (Is(p, "LWPOLYLINE"))
                {
                    LWPOLYLINE line = new LWPOLYLINE(dxfData, p);
                    LWPOLYLINEList.Add(line);
                    entity = line;
                }
                else
                {
                    // Other entity types are still read through Entity, so their pairs are
                    // consumed and the next code 0 is found.
                    entity = new Entity(dxfData, p);
                }
                // At end of data LastProperty is null, which ends the loop and is returned.
                p = entity.LastProperty;
            }
            return p;
        }

        private static bool Is(Property p, string name)
        {
            return p.Value != null && p.Value.Trim() == name;
        }
    }
}
