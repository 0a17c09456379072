/*
 * Plain data classes with public get/set properties and no logic: Root holds a numeric code, a
 * message and a list of DataItem records, each carrying an id, name, type id, content, integer
 * width and height, owner fields and timestamps kept as strings.
 */
namespace Assets.House.Scripts.App.Module.Seka.Services
{
    using System.Collections.Generic;

    public class DataItem
    {
        public int id { get; set; }
        public string name { get; set; }
        public int type_id { get; set; }
        public string content { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public string owner_type { get; set; }
        public string owner_id { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }

    /// <summary>
    /// Response envelope whose data list may be null when nothing fills it, so readers should check
    /// it before iterating.
    /// </summary>
    public class Root
    {
        public int code { get; set; }
        public string message { get; set; }
        public List<DataItem> data { get; set; }
    }

}
