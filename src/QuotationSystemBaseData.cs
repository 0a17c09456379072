/*
 * Container for quotation system messages. Datas starts as an empty list, and each entry holds an
 * id, type, price type and price count, all as strings.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 报价系统通信类
/// </summary>
public class QuotationSystemBaseData
{
    public QuotationSystemBaseData()
    {
        Datas = new List<Quatation_Base>();
    }

    public List<Quatation_Base> Datas { get; set; }
}

public class Quatation_Base
{
    public Quatation_Base()
    {
    }

    public string Guid { get; set; }
    public string Type { get; set; }
    public string PriceType { get; set; }
    public string PriceCount { get; set; }
}
