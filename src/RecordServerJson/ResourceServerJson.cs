/*
 * Property shapes for a record-list response. Root carries code and message and holds a list of
 * DataItem records. All timestamps are kept as strings, so any date parsing is left to the code
 * that reads them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RecordServerJson {
    public class Owner {
        public int id { get; set; }
        public int organization_id { get; set; }
        public string name { get; set; }
        public string created_at { get; set; }
        public string deleted_at { get; set; }
    }

    public class Customer {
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

    public class DataItem {
        public int id { get; set; }
        public string content { get; set; }
        public string owner_type { get; set; }
        public int owner_id { get; set; }
        public int customer_id { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public string name { get; set; }
        public string deleted_at { get; set; }
        public string owner_name { get; set; }
        /// <summary>
        /// owner and customer give the full objects behind owner_id and customer_id, so their names
        /// can be read without a separate lookup.
        /// </summary>
        public Owner owner { get; set; }
        public Customer customer { get; set; }
    }

    /// <summary>
    /// code and message sit beside data, so a reader can check the status before using the list.
    /// </summary>
    public class Root {
        public int code { get; set; }
        public string message { get; set; }
        public List<DataItem> data { get; set; }
    }


}
