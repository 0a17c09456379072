/*
 * Describes a server-side query as a flat list of QueryData entries plus a list of alternative
 * DataQuery objects. Each fluent method appends one entry (a comparison, an ordering or a paging
 * step) and returns the same instance. Or attaches the second query to the first as an
 * alternative. And appends the second query's entries to the first and pairs the first query's
 * original entries with each of the second query's alternatives. ToArray and Create write and read
 * this tree recursively; QueryData values pass through BinaryFormatter, with
 * DataProperty.ValueBinder used when reading. WhereFunctionClass tests one DataRow column for
 * equality with a stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zentanex.Unity.Communication.Client.DataClient
{
    [Serializable]
    class WhereFunctionClass
    {
        public string Key { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// Equals on boxed values also compares the type, so a column holding int 1 does not equal
        /// a stored long 1.
        /// </summary>
        public bool Function(DataRow row)
        {
            return row[this.Key].Equals(this.Value);
        }
    }

    public class QueryData
    {
        /// <summary>
        /// -1 is the default for Take and Skip, and paging entries overwrite only the one they use.
        /// </summary>
        public QueryData()
        {
            this.Key = string.Empty;
            this.Take = -1;
            this.Skip = -1;
            this.TypeName = "System.Object";
            this.Type = QueryType.None;
        }
        public string TypeName { get; set; }
        public string Key
        {
            get;
            set;
        }

        public object Value
        {
            get;
            set;
        }

        public int Take { get; set; }

        public int Skip { get; set; }

        /// <summary>
        /// OrderBy and OrderByDesc are not written by ToArray. Ordering entries carry their column
        /// in Key and their direction in Type.
        /// </summary>
        public string OrderBy { get; set; }

        public string OrderByDesc { get; set; }
        public QueryType Type
        {
            get;
            set;
        }



        /// <summary>
        /// Reads Key, Take, Skip, the Type byte, TypeName and then a length-prefixed Value, the
        /// same order ToArray writes them.
        /// </summary>
        public static QueryData Create(byte[] buffer)
        {
            QueryData result = new QueryData();
            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader reader = new BinaryReader(ms))
            {
                result.Key = reader.ReadString();
                result.Take = reader.ReadInt32();
                result.Skip = reader.ReadInt32();
                result.Type = (QueryType)reader.ReadByte();

                result.TypeName = reader.ReadString();

                int length = reader.ReadInt32();
                // A zero length leaves Value null.
                if (length != 0)
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new DataProperty.ValueBinder();
                    var b = new byte[length];
                    reader.Read(b, 0, b.Length);
                    MemoryStream stream = new MemoryStream(b);
                    result.Value = formatter.Deserialize(stream);
                    stream.Close();
                }


            }

            return result;
        }

        public byte[] ToArray()
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // BinaryWriter.Write(string) rejects null, so Key and TypeName must be non-null.
                // The constructor defaults cover entries that don't set them.
                writer.Write(this.Key);
                writer.Write(this.Take);
                writer.Write(this.Skip);
                writer.Write((byte)this.Type);
                writer.Write(this.TypeName);//创建反序列化的对象
            

                if (Value == null)
                {
                    
                    writer.Write(0);
                }
                else
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    
                    MemoryStream stream = new MemoryStream();
                    formatter.Serialize(stream, Value);
                    var temp = stream.ToArray();
                    writer.Write(temp.Length);
                    writer.Write(temp, 0, temp.Length);
                    stream.Close();
                }
                buffer = ms.ToArray();
            }
            return buffer;
        }
    }

    /// <summary>
    /// 自定义查询类
    /// </summary>
    public class DataQuery
    {
        List<QueryData> queries = new List<QueryData>();
        List<DataQuery> mergedQueries = new List<DataQuery>();

        public DataQuery()
        {

        }
        public List<QueryData> Queries { get { return this.queries; } }
        public List<DataQuery> MergedQueries { get { return this.mergedQueries; } }

        #region 筛选条件

        /// <summary>
        /// 查找值完全相等的结果
        /// </summary>
        /// <param name="key">属性列名称</param>
        /// <param name="value">条件中的值</param>
        /// <returns></returns>
        public DataQuery EqualsTo<T>(string key, T value) where  T:IComparable
        {
            // TypeName records the short type name, for example Int32 for an int, unlike the
            // default System.Object.
            this.queries.Add(new QueryData() { Type = QueryType.EqualsTo, Key = key, Value = value, TypeName = typeof(T).Name });
            return this;
        }

        /// <summary>
        /// 查找值不相等的结果
        /// </summary>
        /// <param name="key">属性列名称</param>
        /// <param name="value">条件中的值</param>
        /// <returns></returns>
        public DataQuery NotEqualsTo<T>(string key, T value) where T : IComparable
        {
            this.queries.Add(new QueryData() { Type = QueryType.NotEqualsTo, Key = key, Value = value, TypeName = typeof(T).Name });
            return this;
        }
        public DataQuery GreaterThan<T>(string key, T value) where T : IComparable
        {
            this.queries.Add(new QueryData() { Type = QueryType.GreaterThan, Key = key, Value = value, TypeName = typeof(T).Name });
            return this;
        }
        public DataQuery GreaterThanOrEqualsTo<T>(string key, T value) where T : IComparable
        {
            this.queries.Add(new QueryData() { Type = QueryType.GreaterThanOrEqualsTo, Key = key, Value = value, TypeName = typeof(T).Name });
            return this;
        }
        public DataQuery SmallerThan<T>(string key, T value) where T : IComparable
        {
            this.queries.Add(new QueryData() { Type = QueryType.SmallerThan, Key = key, Value = value, TypeName = typeof(T).Name });
            return this;
        }
        public DataQuery SmallerThanOrEqualsTo<T>(string key, T value) where T : IComparable
        {
            this.queries.Add(new QueryData() { Type = QueryType.SmallerThanOrEqualsTo, Key = key, Value = value, TypeName = typeof(T).Name });
            return this;
        }

        #endregion

        #region 排序方式
        public DataQuery OrderBy(string key)
        {
            // Ordering entries carry only the column. Value stays null and is written as length 0.
            this.queries.Add(new QueryData() { Type = QueryType.OrderBy, Key = key });
            return this;
        }
        public DataQuery OrderByDescending(string key)
        {
            this.queries.Add(new QueryData() { Type = QueryType.OrderByDesc, Key = key });
            return this;
        }
        #endregion

        #region 分页方式
        public DataQuery Take(int count)
        {
            // Paging entries set Take or Skip alone and leave the other at -1.
            this.queries.Add(new QueryData() { Type = QueryType.Take, Take = count });
            return this;
        }
        public DataQuery Skip(int count)
        {
            this.queries.Add(new QueryData() { Type = QueryType.Skip, Skip = count });
            return this;
        }
        #endregion

        /// <summary>
        /// Changes and returns q1. q2 is stored by reference, so later changes to q2 still affect
        /// q1.
        /// </summary>
        public static DataQuery Or(DataQuery q1, DataQuery q2)
        {
            q1.mergedQueries.Add(q2);
            return q1;
        }
        /// <summary>
        /// Example: q1 holds [A], and q2 holds [B] with one alternative [C]. q1 ends as [A, B] and
        /// gains the alternative [A, C]. baseQueries is captured before q2's entries are appended,
        /// so [C] is joined with A only. Alternatives already on q1 are kept as they were, and q1
        /// itself is changed and returned.
        /// </summary>
        public static DataQuery And(DataQuery q1, DataQuery q2)
        {
            //将查询要求整合到同一个DataQuery类中
            List<QueryData> baseQueries = new List<QueryData>(q1.queries);
            foreach (QueryData queryData in q2.queries)
            {
                q1.queries.Add(queryData);
            }
            foreach (DataQuery alternative in q2.mergedQueries)
            {
                DataQuery combined = new DataQuery();
                combined.queries.AddRange(baseQueries);
                // The recursion also joins any alternatives nested inside alternative.
                q1.mergedQueries.Add(And(combined, alternative));
            }
            return q1;
        }


        /// <summary>
        /// Reads the entry count and the entries, then the alternative count and the alternatives.
        /// Each alternative is parsed recursively from its own length-prefixed slice.
        /// </summary>
        public static DataQuery Create(byte[] buffer)
        {
            DataQuery query = new DataQuery();
            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader reader = new BinaryReader(ms))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int length = reader.ReadInt32();
                    var temp = new byte[length];
                    reader.Read(temp, 0, temp.Length);
                    QueryData data = QueryData.Create(temp);
                    query.queries.Add(data);
                }
                // Merged Query

                int count2 = reader.ReadInt32();
                for (int i = 0; i < count2; i++)
                {
                    int length = reader.ReadInt32();
                    var temp = new byte[length];
                    reader.Read(temp, 0, temp.Length);
                    DataQuery data = DataQuery.Create(temp);
                    query.mergedQueries.Add(data);
                }
            }
            return query;
        }

        public byte[] ToArray()
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(this.queries.Count);
                foreach (QueryData data in this.queries)
                {

                    byte[] temp = data.ToArray();

                    writer.Write(temp.Length);
                    writer.Write(temp, 0, temp.Length);
                }

                // Alternatives follow the entries, and each one is serialized by this same method.
                writer.Write(this.MergedQueries.Count);
                foreach (DataQuery data in this.MergedQueries)
                {
                    byte[] temp = data.ToArray();

                    writer.Write(temp.Length);
                    writer.Write(temp, 0, temp.Length);
                }
                buffer = ms.ToArray();
            }
            return buffer;
        }
    }
}
