/*
 * Carries an operation's success flag and an optional payload, and converts them to and from a
 * compact binary form. ToArray writes the flag, then a one-byte type tag, then the payload; Create
 * reads the same layout back. A byte array gets an Int32 length prefix, a string uses
 * BinaryWriter's own length prefix, and a DataSet is stored as XML text with its schema. Any other
 * payload, including null, is written as the no-data tag and comes back as null.
 */
using System;
using System.Data;
using System.IO;

namespace Zentanex.Unity.Communication.Client.Models
{
    /// <summary>
    /// 数据服务的操作结果：是否完成，附加数据（字节数组、字符串或 DataSet）
    /// </summary>
    [Serializable]
    public class ResultInfo
    {
        /// <summary>
        /// These are the type tags written after the flag; Create and ToArray must use the same
        /// values.
        /// </summary>
        private const byte NoData = 0;
        private const byte BytesData = 1;
        private const byte StringData = 2;
        private const byte DataSetData = 3;

        public ResultInfo()
        {
            OperationDone = false;
        }

        public bool OperationDone { get; set; }

        public object AdditionalData { get; set; }

        /// <summary>
        /// 由 ToArray 的字节数组还原
        /// </summary>
        public static ResultInfo Create(byte[] buffer)
        {
            ResultInfo result = new ResultInfo();
            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader br = new BinaryReader(ms))
            {
                result.OperationDone = br.ReadBoolean();
                byte type = br.ReadByte();
                // The NoData tag, or any unknown tag, leaves AdditionalData null.
                switch (type)
                {
                    case BytesData:
                        // The Int32 written by ToArray gives the count of bytes that follow, so a
                        // 3-byte payload reads back as a length of 3 followed by three bytes.
                        result.AdditionalData = br.ReadBytes(br.ReadInt32());
                        break;
                    case StringData:
                        result.AdditionalData = br.ReadString();
                        break;
                    case DataSetData:
                        DataSet ds = new DataSet();
                        using (StringReader reader = new StringReader(br.ReadString()))
                        {
                            // ReadSchema restores the tables and column types from the schema
                            // written by WriteSchema in ToArray.
                            ds.ReadXml(reader, XmlReadMode.ReadSchema);
                        }
                        result.AdditionalData = ds;
                        break;
                }
            }
            return result;
        }

        public byte[] ToArray()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(OperationDone);
                if (AdditionalData is byte[])
                {
                    byte[] data = (byte[])AdditionalData;
                    bw.Write(BytesData);
                    bw.Write(data.Length);
                    bw.Write(data);
                }
                else if (AdditionalData is string)
                {
                    bw.Write(StringData);
                    bw.Write((string)AdditionalData);
                }
                else if (AdditionalData is DataSet)
                {
                    using (StringWriter writer = new StringWriter())
                    {
                        ((DataSet)AdditionalData).WriteXml(writer, XmlWriteMode.WriteSchema);
                        bw.Write(DataSetData);
                        bw.Write(writer.ToString());
                    }
                }
                else
                {
                    bw.Write(NoData);
                }
                bw.Flush();
                return ms.ToArray();
            }
        }
    }
}
