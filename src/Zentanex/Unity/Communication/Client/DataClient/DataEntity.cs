/*
 * Represents one row as a set of named properties with change tracking. The row constructor copies
 * each column's value, marks a column as key when the matching dsSchema table lists it in
 * PrimaryKey, and creates one navigation set per child relation. State becomes Changed when the
 * indexer stores a different value on a loaded entity and Deleted through Delete; AcceptChanges
 * resets it to Unchanged. ToArray writes the table name, the state as one byte and the
 * length-prefixed property bytes, and Create reads them back in that order, leaving the context
 * and ChildTables unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using Zentanex.Unity.Communication.Client;

namespace Zentanex.Unity.Communication.Client.DataClient
{
    public class DataEntity
    {
        #region Field
        private DataContext currentContext;
        private DataPropertySet properties = new DataPropertySet();

        public Dictionary<string, DataEntitySet> ChildTables;
        internal bool isNew = false;
        internal EntityState state;
        private string tableName;
        #endregion

        #region Constructor
        internal DataEntity() { }
        /// <summary>
        /// The key lookup uses the dsSchema table that has this row's table name, so that name must
        /// exist in the context's schema.
        /// </summary>
        internal DataEntity(DataRow row, DataContext currentContext)
        {
            this.currentContext = currentContext;
            this.tableName = row.Table.TableName;


            // 添加属性
            foreach (DataColumn col in row.Table.Columns)
            {
                if (this.currentContext.dsSchema.Tables[this.tableName].PrimaryKey.Count(key => key.ColumnName == col.ColumnName) != 0)
                {
                    this.properties.Add(new DataProperty(col.ColumnName,row[col.ColumnName], true));
                }
                else
                {
                    this.properties.Add(new DataProperty(col.ColumnName, row[col.ColumnName]));
                }
            }

            // 添加下级表集
            this.ChildTables = new Dictionary<string, DataEntitySet>();
            foreach (DataRelation relation in row.Table.ChildRelations)
            {
                // Dictionary.Add throws if two relations lead to the same child table.
                this.ChildTables.Add(relation.ChildTable.TableName, new DataEntitySet(this.currentContext, relation.ChildTable, true));
            }

            this.state = EntityState.Unchanged;
        }
        #endregion

        #region Properties
        internal Guid UpdateStub { get; set; }

        public DataPropertySet Properties { get { return this.properties; } }

        public EntityState State
        {
            get { return this.state; }
        }

        public string TableName { get { return this.tableName; } }

        /// <summary>
        /// 通过列名称 检索属性值
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public object this[String columnName]
        {
            get { return properties[columnName].Value; }
            // Storing an equal value changes nothing, and new entities keep their Added state.
            // OriginalValue is not consulted: setting Name from A to B and back to A leaves State
            // as Changed.
            set
            {
                if (!properties[columnName].Value.Equals(value))
                {
                    if (!this.isNew)
                    {
                        this.state = EntityState.Changed;

                    }
                    properties[columnName].Value = value;
                }
            }
        }

        #endregion

        public void Delete()
        {
            // Only marks the entity. It stays in its set until DataEntitySet.AcceptChanges removes
            // it.
            this.state = EntityState.Deleted;
        }

        /// <summary>
        /// OriginalValue keeps its earlier value, and MerageTable still uses that value for key
        /// matching.
        /// </summary>
        public void AcceptChanges()
        {
            this.isNew = false;
            this.state = EntityState.Unchanged;
        }

        public static DataEntity Create(byte[] buffer)
        {
            DataEntity entity = new DataEntity();
            using (MemoryStream ms = new MemoryStream(buffer))
            using (BinaryReader reader = new BinaryReader(ms))
            {
                entity.tableName = reader.ReadString();
                entity.state = (EntityState)reader.ReadByte();
                // The property block is length-prefixed so it can be handed to
                // DataPropertySet.Create as a buffer of its own.
                int length = reader.ReadInt32();
                var temp = new byte[length];
                reader.Read(temp, 0, length);
                entity.properties = DataPropertySet.Create(temp);
            }
            return entity;
        }

        public byte[] ToArray()
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(this.tableName);
                writer.Write((byte)this.state);
                byte[] temp = this.properties.ToArray();

                writer.Write(temp.Length);
                writer.Write(temp, 0, temp.Length);
                buffer = ms.ToArray();
            }
            return buffer;
        }

    }
}
