// Stand-in for the backend's stored rows (the backend can't be had here). Property names are the JSON keys the client reads.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace SunHouse.Server
{
    public class Organization
    {
        public int id { get; set; }
        public string name { get; set; }
        public string cc_distributor_id { get; set; }
    }

    public class DistributorRow
    {
        public int id { get; set; }
        public int organization_id { get; set; }
        public string name { get; set; }
        public string cc_distributor_id { get; set; }
        public string created_at { get; set; }
        public string deleted_at { get; set; }
    }

    /// <summary>
    /// A sunroom account. A trial account has no recharged_at; its end is expired_at. A paid
    /// account's end is recharged_at when set (the client reads it so), else expired_at.
    /// </summary>
    public class Account
    {
        public int id { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string account_type { get; set; }
        public int? organization_id { get; set; }
        public int? distributor_id { get; set; }
        public string expired_at { get; set; }
        public string recharged_at { get; set; }
        public int? ucenter_id { get; set; }
        public bool cc_order_enabled { get; set; }
        /// <summary>Ids of the friends; null means the friend feature is not open to this account.</summary>
        public List<int> friends { get; set; }
    }

    public class Colour
    {
        public int id { get; set; }
        public string name { get; set; }
        public int type_id { get; set; }
        public string content { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public string owner_type { get; set; }
        public int owner_id { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    public class Picture
    {
        public int id { get; set; }
        public string name { get; set; }
        public string content { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public string owner_type { get; set; }
        public int owner_id { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    public class City
    {
        public int id { get; set; }
        public int province_id { get; set; }
        public string name { get; set; }
    }

    public class Province
    {
        public int id { get; set; }
        public string name { get; set; }
        public List<City> cities { get; set; }
    }

    public class KeyValue
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    public class Banner
    {
        public int id { get; set; }
        public string content { get; set; }
        public string link { get; set; }
        public int order { get; set; }
        public string create_at { get; set; }
        public string update_at { get; set; }
    }

    /// <summary>A saved design ("house" record), owned by a distributor or an organization.</summary>
    public class House
    {
        public int id { get; set; }
        public string name { get; set; }
        public string content { get; set; }
        public string web_resource_uri { get; set; }
        public string owner_type { get; set; }
        public int owner_id { get; set; }
        public int creator_id { get; set; }
        public int? customer_id { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        /// <summary>The last quotation statistics posted (raw-materials).</summary>
        public string raw { get; set; }
        /// <summary>The report pages posted last (metas).</summary>
        public List<Dictionary<string, string>> reports { get; set; } = new List<Dictionary<string, string>>();
    }

    /// <summary>A house sent by one account to another.</summary>
    public class Share
    {
        public int id { get; set; }
        public int house_id { get; set; }
        public int user_id { get; set; }
        public int sender_id { get; set; }
        public string read_at { get; set; }
        public string created_at { get; set; }
    }

    public class WindowTemplate
    {
        public int id { get; set; }
        public string name { get; set; }
        public int vertexes_count { get; set; }
        public string content { get; set; }
        public string owner_type { get; set; }
        public int owner_id { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    public class Customer
    {
        public int id { get; set; }
        public int distributor_id { get; set; }
        public string name { get; set; }
        public string tel { get; set; }
        public int province_id { get; set; }
        public int city_id { get; set; }
        public string address { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    /// <summary>An account of the legacy order server (ERP). Its days left run to expire.</summary>
    public class ErpUser
    {
        public int id { get; set; }
        public string name { get; set; }
        public string password { get; set; }
        public string role { get; set; }
        public string agency { get; set; }
        public string customer_id { get; set; }
        public int ucenter_id { get; set; }
        public string expire { get; set; }
        public JsonObject company { get; set; }
        public JsonObject parameters { get; set; }
        public List<JsonObject> privileges { get; set; }
    }

    /// <summary>The product catalogue of one agency on the order server.</summary>
    public class ErpCatalogue
    {
        public int agency_id { get; set; }
        public List<JsonObject> products { get; set; }
    }

    public class ErpDesign
    {
        public string guid { get; set; }
        public string name { get; set; }
        public string child_id { get; set; }
        public string status { get; set; }
        public int count { get; set; }
        /// <summary>The design as posted (its JsonContent: the window's frames).</summary>
        public string content { get; set; }
        [JsonIgnore]
        public byte[] image { get; set; }
    }

    /// <summary>An order posted to the order server (a main order with one child order per design).</summary>
    public class ErpOrder
    {
        public string id { get; set; }
        public string guid { get; set; }
        public int agency_id { get; set; }
        public string customer_name { get; set; }
        public string customer_phone { get; set; }
        public string customer_addr { get; set; }
        public string handler { get; set; }
        public string created_at { get; set; }
        public List<ErpDesign> designs { get; set; } = new List<ErpDesign>();
    }

    public class UcenterAccount
    {
        public int id { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public List<int> domains { get; set; }
    }

    public class Domain
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    public class ErpColour
    {
        public int id { get; set; }
        public int app_id { get; set; }
        public int domain_id { get; set; }
        public int creator_id { get; set; }
        public string name { get; set; }
        public string url { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    /// <summary>The shape of seed.json.</summary>
    public class SeedData
    {
        public List<Organization> organizations { get; set; }
        public List<DistributorRow> distributors { get; set; }
        public List<Account> users { get; set; }
        public List<Colour> colors { get; set; }
        public List<Picture> pictures { get; set; }
        public List<Province> provinces { get; set; }
        public List<KeyValue> app_configs { get; set; }
        public List<Banner> banners { get; set; }
        public List<ErpUser> erp_users { get; set; }
        public List<ErpCatalogue> erp_products { get; set; }
        public List<UcenterAccount> ucenter_users { get; set; }
        public List<Domain> domains { get; set; }
        public List<ErpColour> erp_colors { get; set; }
    }
}
