/*
 * Defines the data-service request and its parameters, along with a compact binary wire format for
 * sending them. Query.ToArray writes the command text, length-prefixed parameter blobs and an
 * optional DataSet as schema-bearing XML, then compresses the whole buffer. The byte-array
 * constructor decompresses, and Fill reads the same layout back in the same order. Each
 * WDbParameter serializes its own name and value, so both ToArray/Fill pairs must stay in step
 * field for field.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;

namespace Zentanex.Unity.Communication.Client.DbClient
{
    /// <summary>
    /// 数据服务请求类
    /// </summary>
    public class Query
    {
        public Query()
        {
        }

        /// <summary>
        /// 将客户端发送的字节数组转换成Query对象
        /// </summary>
        /// <param name="buffer"></param>
        public Query(byte[] buffer)
        {
            // Fill expects the uncompressed layout, so the buffer is unzipped first; raw network
            // bytes passed straight to Fill would be misread.
            buffer = CommonExtensions.Unzip(buffer);
            Fill(buffer);
        }

        public Query(string commandText, params WDbParameter[] parameters)
        {
            this.CommandText = commandText;
            this.Parameters = parameters;
        }

        public DataSet DataSet
        {
            get;
            set;
        }

        public string CommandText
        {
            get;
            set;
        }

        /// <summary>
        /// 命令参数
        /// </summary>
        public WDbParameter[] Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// 获取当前Query对象的字节数组，以便发送
        /// </summary>
        /// <returns></returns>
        public byte[] ToArray()
        {
            // Layout before compression: string CommandText, int32 count, then an int32 length
            // plus bytes for each parameter, a bool flag, and an int32 length plus XML when a
            // DataSet is present. For CommandText "T" with no parameters and no DataSet this is 7
            // bytes: 2 for the string, 4 for the count and 1 for the flag.
            byte[] ba = null;

            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // A null CommandText makes BinaryWriter.Write throw ArgumentNullException, so it
                // must be set before sending.
                bw.Write(this.CommandText);// 命令文本

                // Null Parameters are written as a count of zero, so after a round trip Fill
                // yields an empty array rather than null.
                var parameters = this.Parameters ?? new WDbParameter[0];
                bw.Write(parameters.Length);// 参数个数
                foreach (WDbParameter para in parameters)
                {
                    var bs = para.ToArray();
                    bw.Write(bs.Length);
                    bw.Write(bs);
                }

                if (this.DataSet == null)
                {
                    bw.Write(false);
                }
                else
                {
                    bw.Write(true);
                    using (MemoryStream mem = new MemoryStream())
                    {
                        // WriteSchema embeds the table schema so that ReadSchema on the reading
                        // side can rebuild typed tables.
                        this.DataSet.WriteXml(mem, XmlWriteMode.WriteSchema);
                        var bs = mem.ToArray();
                        bw.Write(bs.Length);
                        bw.Write(bs, 0, bs.Length);
                    }
                }
                bw.Flush();
                ba = ms.ToArray();
            }
            ba = CommonExtensions.Zip(ba);
            return ba;
        }

        /// <summary>
        /// 将客户端发送过来的数据信息有字节数组转换成Query对象的内部属性数据
        /// </summary>
        /// <param name="buffer"></param>
        protected void Fill(byte[] buffer)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader br = new BinaryReader(ms))
            {
                this.CommandText = br.ReadString();
                // On truncated input ReadInt32 throws EndOfStreamException, while ReadBytes
                // instead returns a shorter array.
                int count = br.ReadInt32();
                this.Parameters = new WDbParameter[count];
                for (int i = 0; i < count; i++)
                {
                    int bufferLength = br.ReadInt32();
                    byte[] bf = br.ReadBytes(bufferLength);
                    WDbParameter para = new WDbParameter(bf);
                    this.Parameters[i] = para;
                }

                var hasDataSet = br.ReadBoolean();
                if (hasDataSet)
                {
                    int bfLength = br.ReadInt32();
                    byte[] bf = br.ReadBytes(bfLength);
                    using (MemoryStream mem = new MemoryStream(bf))
                    {
                        DataSet = new DataSet();
                        DataSet.ReadXml(mem, XmlReadMode.ReadSchema);
                    }
                }
            }
        }


    }

    /// <summary>
    /// 执行sql语句时参数的类型封装
    /// </summary>
    public class WDbParameter
    {
        public WDbParameter(byte[] buffer)
        {
            Fill(buffer);
        }

        public WDbParameter()
        {
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// 将描述该对象的变量转到byte数组，以便通过网络传输
        /// </summary>
        /// <returns>检索该对象状态的字节数组信息</returns>
        public byte[] ToArray()
        {
            // Each parameter is its name string followed by an int32 length and the
            // BinaryFormatter bytes of its value. A null Value is serialized as DBNull.Value, so
            // it reads back as DBNull rather than null.
            byte[] bf = null;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(this.ParameterName);
                using (MemoryStream m2 = new System.IO.MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();

                    formatter.Serialize(m2, this.Value ?? System.DBNull.Value);
                    var bytes = m2.ToArray();
                    bw.Write(bytes.Length);
                    bw.Write(bytes, 0, bytes.Length);
                }
                bf = ms.ToArray();
            }
            return bf;
        }


        protected void Fill(byte[] buffer)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader br = new BinaryReader(ms))
            {
                this.ParameterName = br.ReadString();
                int bfLength = br.ReadInt32();
                byte[] bytes = br.ReadBytes(bfLength);
                using (MemoryStream m2 = new System.IO.MemoryStream(bytes))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder from DataClient.DataProperty.ValueBinder decides which types the
                    // formatter resolves while rebuilding Value.
                    formatter.Binder = new DataClient.DataProperty.ValueBinder();
                    this.Value = formatter.Deserialize(m2);
                }
            }
        }
    }
}
