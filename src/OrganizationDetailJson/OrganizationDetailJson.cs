/*
 * Property shapes for an organization-detail response. Root carries code and message and wraps one
 * Data object, whose register field nests a CCRegister with its URL and path.
 */
using UnityEngine;

namespace OrganizationDetailJson {
    public class Data {
        public int id { get; set; }
        public string name { get; set; }
        public string banner { get; set; }
        public string announcement { get; set; }
        public string register_id { get; set; }
        public CCRegister register { get; set; }
    }

    public class CCRegister {
        public int id { get; set; }
        public string wincc_url { get; set; }
        public string wincc_path { get; set; }
    }



    public class Root {
        public int code { get; set; }
        public string message { get; set; }
        public Data data { get; set; }
    }
}
