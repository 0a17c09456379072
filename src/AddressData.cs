/*
 * Loads an address tree from a JSON file with Newtonsoft.Json and answers lookups on it.
 * AddressData.data holds ShengFen entries, and each one carries its own City list. Every lookup
 * scans the lists linearly by id. The list methods turn ids and names into strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

public class City
{
    public int id;
    public int province_id;
    public string name;
}

public class ShengFen
{
    public int id;
    public string name;
    public List<City> cities;
}

public class AddressData
{
    public int code;
    public string message;
    public List<ShengFen> data;

    /// <summary>
    /// Returns null when the file does not exist. Read and parse exceptions are not caught, so they
    /// reach the caller.
    /// </summary>
    public static AddressData Create(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return null;
        }
        var text = File.ReadAllText(filePath);
        return JsonConvert.DeserializeObject<AddressData>(text);
    }

    public List<string> GetShengFenIds()
    {
        var ret = new List<string>();
        for (int i = 0; i < data.Count; i++)
        {
            // The id is already a string after ToString, so appending string.Empty changes nothing
            // here.
            ret.Add(data[i].id.ToString() + string.Empty);
        }
        return ret;
    }
    public List<string> GetShengfenNames()
    {
        var ret = new List<string>();
        for (int i = 0; i < data.Count; i++)
        {
            // Concatenating with string.Empty turns a null name into "", so the list never holds
            // null.
            ret.Add(data[i].name + string.Empty);
        }
        return ret;
    }

    /// <summary>
    /// Returns null when no ShengFen has this id, and an empty list when the matching one has no
    /// cities.
    /// </summary>
    public List<string> GetShiIds(int shengId)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var city = data[i];
            if (city.id == shengId)
            {
                var ret = new List<string>();
                city.cities.ForEach(itr =>
                {
                    ret.Add(itr.id + string.Empty);
                });

                return ret;
            }
        }
        return null;
    }


    public List<string> GetShiNames(int shengId)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var city = data[i];
            if (city.id == shengId)
            {
                var ret = new List<string>();
                city.cities.ForEach(itr =>
                {
                    ret.Add(itr.name + string.Empty);
                });

                return ret;
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike the list methods, a missing id gives string.Empty rather than null.
    /// </summary>
    public string GetShengName(int shengId)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var city = data[i];
            if (city.id == shengId)
            {
                return city.name;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Searches every ShengFen with this id and returns the first City whose id matches. When
    /// nothing matches it returns string.Empty.
    /// </summary>
    public string GetShiName(int shengId, int shiId)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var city = data[i];
            if (city.id == shengId)
            {
                for (int j = 0; j < city.cities.Count; j++)
                {
                    var m = city.cities[j];
                    if (m.id == shiId)
                    {
                        return m.name;
                    }
                }
            }
        }
        return string.Empty;
    }

}
