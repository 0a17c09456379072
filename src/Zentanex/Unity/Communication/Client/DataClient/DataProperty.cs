/*
 * Holds one column's current value, its original value and a key flag, and converts them to and
 * from bytes. The format is the column name, the key flag, then the original value and the current
 * value, each written as an Int32 length followed by BinaryFormatter output; a length of 0 stands
 * for null. On reading, each serialized type is bound through ValueBinder. It accepts primitives,
 * enums, string, decimal, DateTime, TimeSpan, DateTimeOffset, Guid, DBNull and single-level arrays
 * of these, and throws SerializationException for anything else.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zentanex.Unity.Communication.Client.DataClient
{
    public class DataProperty
    {
        bool isPrimaryKey;

        /// <summary>
        /// Value and OriginalValue start out as the same object; edits replace Value only.
        /// </summary>
        public DataProperty(string columnName, object value)
        {
            this.ColumnName = columnName;
            this.Value = value;
            this.OriginalValue = value;
            this.isPrimaryKey = false;
        }

        public DataProperty(string columnName, object value, bool isPrimaryKey)
        {
            this.ColumnName = columnName;
            this.Value = value;
            this.OriginalValue = value;
            this.isPrimaryKey = isPrimaryKey;
        }
        public string ColumnName { get; set; }
        public object OriginalValue { get; set; }

        public object Value { get; set; }

        public bool IsPrimaryKey
        {
            get { return isPrimaryKey; }
            set { this.isPrimaryKey = value; }
        }

        public static DataProperty Create(byte[] buffer)
        {
            DataProperty property = null;
            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader reader = new BinaryReader(ms))
            {
                string columnName = reader.ReadString();
                bool isPrimaryKey = reader.ReadBoolean();

                object value = null;
                object originalValue = null;

                // 原始值
                int nBufferLength = reader.ReadInt32();
                // The original value comes first and the current value second, matching the order
                // ToArray writes them.
                if (nBufferLength != 0)
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new ValueBinder();
                    var temp = new byte[nBufferLength];
                    reader.Read(temp, 0, temp.Length);
                    MemoryStream stream = new MemoryStream(temp);
                    originalValue = formatter.Deserialize(stream);
                    stream.Close();
                }

                // 副本
                int length = reader.ReadInt32();
                if (length != 0)
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new ValueBinder();
                    var temp = new byte[length];
                    reader.Read(temp, 0, temp.Length);
                    MemoryStream stream = new MemoryStream(temp);
                    value = formatter.Deserialize(stream);
                    stream.Close();
                }

                // The constructor sets both values to value; the initializer then restores the
                // original value read from the buffer.
                property = new DataProperty(columnName, value) { IsPrimaryKey = isPrimaryKey, OriginalValue = originalValue };
            }

            return property;
        }

        public byte[] ToArray()
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(this.ColumnName);
                writer.Write(this.IsPrimaryKey);

                // Writes a length of 0 for null, which Create reads back as null.
                if (this.OriginalValue == null)
                {
                    writer.Write(0);
                }
                else
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    MemoryStream stream = new MemoryStream();
                    formatter.Serialize(stream, this.OriginalValue);
                    var temp = stream.ToArray();
                    stream.Close();
                    writer.Write(temp.Length);
                    writer.Write(temp, 0, temp.Length);
                }

                if (this.Value == null)
                {
                    writer.Write(0);
                }
                else
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    MemoryStream stream = new MemoryStream();
                    formatter.Serialize(stream, this.Value);
                    var temp = stream.ToArray();
                    stream.Close();
                    writer.Write(temp.Length);
                    writer.Write(temp, 0, temp.Length);
                }

                buffer = ms.ToArray();
            }
            return buffer;
        }

        /// <summary>
        /// Resolves the type from the assembly-qualified name, checks the element type when the
        /// type is an array, and allows only the listed types. A name that cannot be resolved gives
        /// null and is rejected as well. Example: System.Int32[] has element Int32, a primitive, so
        /// it passes. System.String[][] has element String[], which is not listed, so it throws.
        /// </summary>
        internal sealed class ValueBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                Type element = type != null && type.IsArray ? type.GetElementType() : type;
                if (element == null || !(element.IsPrimitive || element.IsEnum || element == typeof(string) || element == typeof(decimal)
                    || element == typeof(DateTime) || element == typeof(TimeSpan) || element == typeof(DateTimeOffset)
                    || element == typeof(Guid) || element == typeof(DBNull)))
                {
                    throw new SerializationException("Type not allowed: " + typeName);
                }
                return type;
            }
        }
    }
}
