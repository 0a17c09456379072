/*
 * Holds quotation figures: two glass areas, length entries for three item kinds, and base data
 * entries. The lists start empty, so entries can be added without null checks.
 */
using System.Collections.Generic;

public class QuotationServerJson

{
    public float LiMianBoliArea;

    public float DingMianBoliArea;

    public List<FlumeServerJson> Flumes = new List<FlumeServerJson>();

    public List<FangGuanServerJson> FangGuans = new List<FangGuanServerJson>();

    public List<LuoMaZhuServerJson> LuoMaZhus = new List<LuoMaZhuServerJson>();

    public List<QuotationSystemBaseData> QuotationSystemBaseDatas = new List<QuotationSystemBaseData>();

    public QuotationServerJson()
    {
    }

    /// <summary>
    /// Each nested entry type carries only a single Length value.
    /// </summary>
    public class FlumeServerJson
    {
        public float Length;

        public FlumeServerJson()
        {
        }
    }


    public class FangGuanServerJson
    {
        public float Length;

        public FangGuanServerJson()
        {
        }
    }

    public class LuoMaZhuServerJson
    {
        public float Length;

        public LuoMaZhuServerJson()
        {
        }
    }
}
