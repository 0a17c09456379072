/*
 * Keeps a list of RecordBean entries persisted as JSON in Record.json under the house temp path.
 * The list is loaded on construction and the whole file is rewritten on Save. CurRecord lives only
 * in memory.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Module.Home;
using UnityEngine;
namespace Assets.Scripts.App.Data
{
    public class RecordData
    {
        private const string Key = "RecordKey";
        public RecordBean CurRecord;
        public List<RecordBean> Records = new List<RecordBean>();

        public RecordData()
        {
            // Without the file, Records stays the empty list created by its initializer.
            if (System.IO.File.Exists(JsonPath())) {
                var Json = System.IO.File.ReadAllText(JsonPath());
                Records = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RecordBean>>(Json);
            }
        }

        private string JsonPath() {
            // Creates the folder on demand, so both the existence check and Save's WriteAllText
            // have a directory to use.
            var TmpPath = PathManager.HouseTmpPath();
            if (!System.IO.Directory.Exists(TmpPath)) {
                System.IO.Directory.CreateDirectory(TmpPath);
            }
            return TmpPath + "Record.json";
        }

        public void Save() {
            var Json = Newtonsoft.Json.JsonConvert.SerializeObject(Records);
            System.IO.File.WriteAllText(JsonPath(), Json);
        }
    }
}
