/*
 * Reads a DXF stream one group-code pair at a time from an ILoader. The ENTITIES section goes to
 * ENTITIES.Read, and every other section is skipped up to its ENDSEC. Load stops at EOF or when
 * the loader returns null.
 */
namespace DXFReader
{
    /// <summary>
    /// DXF 文件结构。Load 按段读取：ENTITIES 段读成实体，其余段（HEADER、TABLES、BLOCKS 等）跳过。
    /// </summary>
    public class DXFStructure
    {
        private readonly ILoader loader;

        public DXFStructure(ILoader loader)
        {
            this.loader = loader;
            ENTITIES = new ENTITIES();
        }

        public ENTITIES ENTITIES { get; private set; }

        public void Load()
        {
            Property p = loader.Next();
            while (p != null)
            {
                // Group code 0 starts a new record, and EOF ends reading even if the loader still
                // has pairs.
                if (p.Code == 0 && Is(p, "EOF"))
                {
                    break;
                }
                if (p.Code == 0 && Is(p, "SECTION"))
                {
                    // The pair after SECTION should carry code 2 with the section name; anything
                    // else causes the whole section to be skipped.
                    Property name = loader.Next();
                    if (name != null && name.Code == 2 && Is(name, "ENTITIES"))
                    {
                        // Read returns the ENDSEC pair, which is discarded; the loader is already
                        // past it, so the next Next call reads what follows.
                        ENTITIES.Read(loader, loader.Next());
                    }
                    else
                    {
                        SkipSection();
                    }
                }
                p = loader.Next();
            }
        }

        /// <summary>
        /// 跳到本段的 ENDSEC
        /// </summary>
        private void SkipSection()
        {
            Property p = loader.Next();
            while (p != null && !(p.Code == 0 && Is(p, "ENDSEC")))
            {
                p = loader.Next();
            }
        }

        private static bool Is(Property p, string name)
        {
            // Values are trimmed because DXF value lines may carry padding spaces.
            return p.Value != null && p.Value.Trim() == name;
        }
    }
}
