/*
 * Models a JSON reply for Newtonsoft deserialization. Root carries a code, a message and a paged
 * Data block, whose data list holds DataItem entries. The page fields mirror the server's
 * pagination keys one to one.
 */
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.House.Scripts.App.Service
{

    /// <summary>
    /// Properties map to JSON keys by name under Newtonsoft's default case-insensitive matching, so
    /// renaming any property stops that key from being filled.
    /// </summary>
    public class DataItem
    {
        public int id { get; set; }
        public string name { get; set; }
        public string content { get; set; }
        /// <summary>
        /// width and height are strings, not numbers, so callers must parse them before doing any
        /// arithmetic.
        /// </summary>
        public string width { get; set; }
        public string height { get; set; }

        public string owner_type { get; set; }
        public string owner_id { get; set; }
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
