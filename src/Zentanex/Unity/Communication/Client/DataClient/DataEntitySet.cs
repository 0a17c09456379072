/*
 * Holds the entities of one schema table and keeps them in step with the service. Each LoadAsync
 * overload posts a request: GetData with the table name and a serialized DataQuery, or
 * CreateDataSet with command text and parameters. MerageTable then folds the first table of the
 * returned DataSet into the list by primary key, and the completion action runs afterwards.
 * Entities and ChangedEntities filter the list by State. After a save, the AcceptChanges overloads
 * drop deleted entities and reset the rest, either for one batch ID or for the whole list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;
using Zentanex.Unity.Communication.Client.Models;

namespace Zentanex.Unity.Communication.Client.DataClient
{
    public class DataEntitySet
    {
        List<DataEntity> list = new List<DataEntity>();
        DataContext currentContext;
        bool isNavigationTable;
        DataTable schemaTable;

        #region Constructor
        public DataEntitySet(DataContext context, DataTable schemaTable, bool isNavigationTable = false)
        {
            this.schemaTable = schemaTable;
            this.currentContext = context;
            this.isNavigationTable = isNavigationTable;
        }

        /// <summary>
        /// 表名称
        /// </summary>
        public string TableName { get { return this.schemaTable.TableName; } }

        /// <summary>
        /// 获取当前集合中未被删除的实体
        /// </summary>
        public IEnumerable<DataEntity> Entities { get { return list.Where(entity => entity.State != EntityState.Deleted); } }

        /// <summary>
        /// 获取已修改的实体
        /// </summary>
        internal IEnumerable<DataEntity> ChangedEntities { get { return list.Where(entity => entity.State != EntityState.Unchanged); } }
        #endregion

        #region LoadAsync

        /// <summary>
        /// 异步填充
        /// </summary>
        /// <param name="fillAsyncCompleted"></param>
        protected void LoadAsync(Action fillAsyncCompleted, string commandText, Dictionary<string, object> parameters)
        {
            DataServicePackage package = new DataServicePackage();
            package.Command = "CreateDataSet";
            package.CommandText = commandText;
            package.Result = new ResultInfo();//传递命令参数
            package.Result.AdditionalData = parameters;

            // The completion action runs after the merge and is invoked without a null check.
            this.currentContext.SendMessage(package, result =>
            {
                this.MerageTable(result);
                fillAsyncCompleted();
            });
        }

        /// <summary>
        /// Matches each incoming row against the list by comparing OriginalValue with the row value
        /// for every key column; all of them must be equal. Unmatched rows become new Unchanged
        /// entities, and matched entities have their values overwritten. With no primary key the
        /// match list is always empty, so each load appends every row again. Equals compares boxed
        /// values, so an int 5 does not match a long 5.
        /// </summary>
        private void MerageTable(DataServicePackage result)
        {
            List<string> keyColumns = schemaTable.PrimaryKey.Select(col => col.ColumnName).ToList();
            // AdditionalData must be a DataSet here, and only its first table is read.
            foreach (DataRow row in (result.Result.AdditionalData as DataSet).Tables[0].Rows)
            {
                List<DataEntity> match = list.Where((entity) =>
                {
                    List<bool> equler = new List<bool>();
                    foreach (string ColumnName in keyColumns)
                    {
                        if (entity.Properties[ColumnName].OriginalValue.Equals(row[ColumnName]))
                        {
                            equler.Add(true);
                        }
                        else
                        {
                            equler.Add(false);
                        }
                    }
                    if (equler.Count == 0) { return false; }
                    bool b = equler[0];
                    foreach (var item in equler)
                    {
                        b = b && item;
                    }
                    return b;
                }).ToList();

                if (match.Count() == 0)
                {
                    // Renaming gives the new entity this set's table name, which both the key
                    // lookup in DataEntity and the check in Add rely on.
                    row.Table.TableName = this.schemaTable.TableName;
                    this.Add(new DataEntity(row, currentContext));
                }
                else
                {
                    DataEntity existingEntity = match.First();
                    foreach (var prop in existingEntity.Properties)
                    {
                        // Writes to DataProperty.Value directly and bypasses the entity indexer.
                        // State and OriginalValue stay as they were, and unsaved local edits on a
                        // matched entity are replaced by the server values.
                        prop.Value = row[prop.ColumnName];
                    }
                }
            }

        }

        /// <summary>
        /// 异步筛选数据
        /// </summary>
        /// <param name="fillAsyncCompleted"></param>
        /// <param name="query"></param>
        public void LoadAsync(Action fillAsyncCompleted, DataQuery query)
        {
            // The query travels as bytes in AdditionalData, and the table name travels as
            // CommandText.
            DataServicePackage package = new DataServicePackage();
            package.Command = "GetData";
            package.CommandText = this.TableName;
            package.Result = new ResultInfo();//传递查询条件
            package.Result.AdditionalData = query.ToArray();
            this.currentContext.SendMessage(package, result =>
            {
                this.MerageTable(result);
                fillAsyncCompleted();
            });
        }

        public void LoadAsync(Action fillAsyncCompleted)
        {
            // An empty DataQuery carries no conditions.
            this.LoadAsync(fillAsyncCompleted, new DataQuery());
        }

        #endregion

        #region Collection Members

        public void Add(DataEntity item)
        {
            // Entities are matched to sets by table name only.
            if (item.TableName != this.TableName)
            {
                throw new Exception("新添加的实体必须与该实体集具备相同的架构");
            }
            this.list.Add(item);
        }

        public void Clear()
        {
            this.list.Clear();
        }

        public bool Contains(DataEntity item)
        {
            return this.list.Contains(item);
        }

        public void CopyTo(DataEntity[] array, int arrayIndex)
        {
            foreach (DataEntity item in list)
            {
                // Copying stops without an exception when the array is null or full.
                if (array == null || arrayIndex < 0 || arrayIndex >= array.Length) break;
                array[arrayIndex++] = item;
            }
        }

        public int Count
        {
            get { return this.list.Count; }
        }

        public bool Remove(DataEntity item)
        {
            return this.list.Remove(item);
        }

        #endregion

        #region Enumerator

        public IEnumerator<DataEntity> GetEnumerator()
        {
            return list.GetEnumerator();
        }
        #endregion

        #region NewEntity
        public DataEntity NewEntity()
        {
            // NewRow fills each column with its default value. The entity is not added to this
            // set, so the caller must Add it for SaveChanges to find it.
            DataRow row = this.schemaTable.NewRow();
            return new DataEntity(row, currentContext) { isNew = true, state = EntityState.Added };
        }
        #endregion

        #region AcceptChanges
        public void AcceptChanges(Guid packageID)
        {
            // ToArray takes a snapshot first, because removing items from list while the Where
            // query is still enumerating it would throw. Deleted entities that belong to another
            // batch are kept.
            DataEntity[] deletedItems = this.list.Where(e => (e.state == EntityState.Deleted && e.UpdateStub == packageID)).ToArray();
            for (int i = 0; i < deletedItems.Length; i++)
            {
                this.list.Remove(deletedItems[i]);
            }

            // Runs after the removals, so only the surviving entities of this batch, added or
            // changed, are reset.
            IEnumerable<DataEntity> modifiedItems = this.list.Where(e => e.UpdateStub == packageID);
            foreach (DataEntity entity in modifiedItems)
            {
                entity.AcceptChanges();
            }
        }

        public void AcceptChanges()
        {
            DataEntity[] deletedItems = this.list.Where(e => e.state == EntityState.Deleted).ToArray();
            for (int i = 0; i < deletedItems.Length; i++)
            {
                this.list.Remove(deletedItems[i]);
            }
            foreach (DataEntity entity in this.list)
            {
                entity.AcceptChanges();
            }
        }
        #endregion
    }
}
