/*
 * Models the paged customer list that the server returns as JSON and turns each record into a
 * CustomerBean for display and editing. Property names match the JSON keys, so Newtonsoft maps
 * them without attributes. tel is a public field, and Newtonsoft fills it as well.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;

namespace CustomerServerJson
{

public class Province
{
    public int id { get; set; }
    public string name { get; set; }
}

public class City
{
    public int id { get; set; }
    public int province_id { get; set; }
    public string name { get; set; }
}

public class DataItem
{
    public int id { get; set; }
    public int distributor_id { get; set; }
    public string name { get; set; }
    public int province_id { get; set; }
    public int city_id { get; set; }
    public string address { get; set; }
    public string created_at { get; set; }
    public string updated_at { get; set; }
    public Province province { get; set; }
    public City city { get; set; }
    public string tel;
    /// <summary>
    /// Address joins the province name, the city name and the street with no separators, so P, C
    /// and S give PCS. Street keeps only the street so the edit form can refill its text box, while
    /// the ids select the entries in the boxes.
    /// </summary>
    public CustomerBean ToCustomerBean(){
        string shengName = AppModule.GetIns().AddressData.GetShengName(province_id);
        string shiName = AppModule.GetIns().AddressData.GetShiName(province_id,city_id);
        string fullAddress = shengName+shiName;
        var bean = new CustomerBean();
        bean.Name = name;
        bean.Tel= tel;
        bean.Address = fullAddress+address;
        bean.Street = address;
        bean.ProvinceId = province_id;
        bean.CityId = city_id;
        bean.Id = id;
        return bean;
    }
}

public class Data
{
    public int current_page { get; set; }
    public List<DataItem> data { get; set; }
    public string first_page_url { get; set; }
    public int from { get; set; }
    public int last_page { get; set; }
    public string last_page_url { get; set; }
    public string next_page_url { get; set; }
    public string path { get; set; }
    public int per_page { get; set; }
    public string prev_page_url { get; set; }
    public int to { get; set; }
    public int total { get; set; }
}

public class Root
{
    public int code { get; set; }
    public string message { get; set; }
    public Data data { get; set; }
}

}
