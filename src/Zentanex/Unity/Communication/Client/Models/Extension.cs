/*
 * Converts string-keyed dictionaries, DataSets and lists of DataEntity to byte arrays and back.
 * Dictionaries and DataSets go through BinaryFormatter, and DataSet bytes are also wrapped as
 * Base64 text in UTF-8, so ToDataSet must undo that wrapping before deserializing. Both formatter
 * readers attach DataBinder, which admits a fixed set of types and hands every other type to
 * DataProperty.ValueBinder. Entity lists use a count-prefixed, length-prefixed layout built from
 * each entity's own ToArray and read back through DataEntity.Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;

namespace Zentanex.Unity.Communication.Client.Models
{
    public static class Extension
    {
        public static byte[] ToArray(this Dictionary<string, object> dic)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, dic);
            byte[] buffer = ms.ToArray();
            ms.Close();
            return buffer;
        }

        public static Dictionary<string, object> ToDictionary(this byte[] buffer)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new DataBinder();
            MemoryStream ms = new MemoryStream(buffer);
            // The "as" cast yields null when the deserialized root is not a Dictionary<string,
            // object>.
            var result = formatter.Deserialize(ms) as Dictionary<string, object>;
            ms.Close();
            return result;
        }



        public static byte[] ToArray(this System.Data.DataSet ds)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, ds);
            byte[] buffer = ms.ToArray();
            ms.Close();
            // Every 3 raw bytes become 4 Base64 characters, each one UTF-8 byte, so the output is
            // about a third larger than the formatter output.
            return System.Text.Encoding.UTF8.GetBytes(Convert.ToBase64String(buffer));
        }

        public static System.Data.DataSet ToDataSet(this byte[] buffer)
        {
            // Reverses ToArray: the UTF-8 text is turned back into Base64 and decoded to the raw
            // formatter bytes, which are what the stream reads.
            var rbf = Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(buffer));
            var brt = System.Text.Encoding.UTF8.GetString(rbf);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new DataBinder();
            MemoryStream ms = new MemoryStream(rbf);
            var result = formatter.Deserialize(ms) as System.Data.DataSet;
            ms.Close();
            return result;
        }

        public static byte[] ToByteArray(this List<Client.DataClient.DataEntity> entities)
        {
            byte[] bf = null;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // The layout is an Int32 count, then for each entity an Int32 length and its
                // bytes. For example, entities of 5 and 3 bytes give 4+4+5+4+3 = 20 bytes.
                bw.Write(entities.Count);

                foreach (var entity in entities)
                {
                    var item = entity.ToArray();
                    bw.Write(item.Length);
                    bw.Write(item, 0, item.Length);
                }

                bf = ms.ToArray();
            }
            return bf;
        }
        public static List<Client.DataClient.DataEntity> ToDataEntityList(this byte[] buffer)
        {
            var result = new List<Client.DataClient.DataEntity>();

            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader br = new BinaryReader(ms))
            {
                // Reads the count and the per-entity lengths in the same order ToByteArray wrote
                // them.
                var length = br.ReadInt32();
                for (var i = 0; i < length; i++)
                {

                    var blen = br.ReadInt32();
                    var o = new byte[blen];
                    br.Read(o, 0, o.Length);
                    var entity = Client.DataClient.DataEntity.Create(o);
                    result.Add(entity);
                }

            }
            return result;

        }

        /// <summary>
        /// Lets through the dictionary and the data set that ToArray writes, with the parts they are
        /// made of, and the plain values that DataProperty's binder allows.
        /// </summary>
        private sealed class DataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, an unresolvable name gives null, which matches no check
                // below and goes to ValueBinder.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == typeof(Dictionary<string, object>) || type == typeof(KeyValuePair<string, object>)
                    || type == typeof(System.Data.DataSet) || type == typeof(Version)
                    || (type != null && type.IsGenericType && typeof(IEqualityComparer<string>).IsAssignableFrom(type)))
                {
                    return type;
                }
                // Every type not matched above is accepted or refused by ValueBinder alone.
                return new Client.DataClient.DataProperty.ValueBinder().BindToType(assemblyName, typeName);
            }
        }
    }
}
