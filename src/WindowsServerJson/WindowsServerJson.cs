/*
 * Defines reply classes for Newtonsoft deserialization, with the same names and paging shape as
 * those in Assets.House.Scripts.App.Service. The separate namespace keeps the two sets apart, so
 * the using directives decide which one a caller gets. Here DataItem has vertexes_count and a
 * numeric owner_id instead of width and height.
 */
using System.Collections.Generic;
using System.Linq;

namespace WindowsServerJson
{
    public class DataItem
    {
        public int id { get; set; }
        public string name { get; set; }
        public int vertexes_count { get; set; }
        public string content { get; set; }
        public string owner_type { get; set; }
        /// <summary>
        /// Because owner_id is an int here, a non-numeric JSON value makes deserialization fail.
        /// </summary>
        public int owner_id { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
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
