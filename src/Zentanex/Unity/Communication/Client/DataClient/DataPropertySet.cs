/*
 * Stores an entity's properties in a dictionary keyed by column name, so each name occurs once and
 * Add throws on a duplicate. Properties can be looked up by name or by position in enumeration
 * order. ToArray writes the property count, then each property's bytes with an Int32 length
 * prefix. Create reads the same layout and rebuilds each property through DataProperty.Create.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;

namespace Zentanex.Unity.Communication.Client.DataClient
{
    /// <summary>
    /// 属性集合
    /// </summary>
    public class DataPropertySet : ICollection<DataProperty>
    {
        Dictionary<string, DataProperty> properties = new Dictionary<string, DataProperty>();

        public DataPropertySet() { }

        #region ICollection<DataProperty> 成员

        public void Add(DataProperty item)
        {
            properties.Add(item.ColumnName, item);
        }

        public void Clear()
        {
            properties.Clear();
        }

        /// <summary>
        /// Searches the stored values, not the names.
        /// </summary>
        public bool Contains(DataProperty item)
        {
            return properties.ContainsValue(item);
        }

        public void CopyTo(DataProperty[] array, int arrayIndex)
        {
            foreach (DataProperty item in properties.Values)
            {
                if (array == null || arrayIndex < 0 || arrayIndex >= array.Length) break;
                array[arrayIndex++] = item;
            }
        }

        public int Count
        {
            get { return properties.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes by column name, so a different instance with the same name removes the stored
        /// property.
        /// </summary>
        public bool Remove(DataProperty item)
        {
            return properties.Remove(item.ColumnName);
        }

        #endregion

        #region IEnumerable<DataProperty> 成员

        public IEnumerator<DataProperty> GetEnumerator()
        {
            return properties.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable 成员

        /// <summary>
        /// The non-generic enumerator yields KeyValuePair entries of name and property, not bare
        /// properties.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return properties.AsEnumerable().GetEnumerator();
        }

        #endregion


        #region 按列名称返回值
        public DataProperty this[string columnName]
        {
            // Throws KeyNotFoundException for an unknown name.
            get { return properties[columnName]; }
        }
        #endregion

        #region 读取指定索引下的属性值
        /// <summary>
        /// 读取指定索引下的属性值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DataProperty this[int index]
        {
            // Copies every entry into a new array on each call, so looping over all indexes costs
            // quadratic time. The position follows the dictionary's enumeration order.
            get { return properties.ToArray()[index].Value; }
        }
        #endregion

        public static DataPropertySet Create(byte[] buffer)
        {
            DataPropertySet properties = new DataPropertySet();
            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader reader = new BinaryReader(ms))
            {
                int count = reader.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    // Each property is read from its own length-prefixed slice, so one property's
                    // bytes never run into the next.
                    int length = reader.ReadInt32();
                    var temp = new byte[length];
                    reader.Read(temp, 0, length);
                    DataProperty prop = DataProperty.Create(temp);
                    properties.Add(prop);
                }
            }
            return properties;
        }

        public byte[] ToArray()
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(this.properties.Count);
                foreach (KeyValuePair<string, DataProperty> item in this.properties)
                {
                    byte[] temp = item.Value.ToArray();

                    writer.Write(temp.Length);
                    writer.Write(temp, 0, temp.Length);
                }
                buffer = ms.ToArray();
            }
            return buffer;
        }

    }
}
