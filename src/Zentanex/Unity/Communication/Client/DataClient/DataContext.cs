/*
 * Builds a client-side view of a remote data service. The constructor posts a GetSchema package,
 * loads the returned XML schema into dsSchema and creates one DataEntitySet per table, keyed by
 * table name; then it raises SchemaLoadCompleted and sets SchemaLoaded. Every request goes through
 * SendMessage, which stamps a package ID and posts to the service URL. SaveChanges collects the
 * pending entities of all tables, tags them with a batch ID and posts BatchUpdate; once the
 * service reports success, each table accepts the entities carrying that ID. Tables stays null
 * until the schema response has been handled.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Net.Sockets;
using System.IO;
using Zentanex.Unity.Communication.Client.Models;
using Zentanex.Unity.Communication.Client.Contracts;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Data;

namespace Zentanex.Unity.Communication.Client.DataClient
{
    public class DataContext
    {
        #region Field
        string url;


        Socket socketClient;
        SocketAsyncEventArgs connectArgs = new SocketAsyncEventArgs();
        SocketAsyncEventArgs sendArgs = new SocketAsyncEventArgs();
        SocketAsyncEventArgs receiveArgs = new SocketAsyncEventArgs();


        Queue packageQueue = new Queue();
        Dictionary<string, Action<DataServicePackage>> processors = new Dictionary<string, Action<DataServicePackage>>();
        internal DataSet dsSchema = new DataSet();
        Dictionary<Guid, Action<DataServicePackage>> callbackList = new Dictionary<Guid, Action<DataServicePackage>>();

        Dictionary<string, DataEntitySet> tables;

        internal bool locked = false;
        HttpClient httpClient;

        #endregion

        #region Constructor
        /// <summary>
        /// Posts the schema request at once and does not wait for it, so Tables and SchemaLoaded
        /// are only valid after the response callback has run.
        /// </summary>
        internal DataContext(string url)
        {
            this.url = url;

            //获取构架信息
            DataServicePackage package = new DataServicePackage();
            package.Command = "GetSchema";
            httpClient = HttpClient.CreateInstance();

            // The handler is attached before the first post, so a failed schema request is
            // reported through RaiseError as well.
            httpClient.Error += new EventHandler<HttpRequestErrorEventArgs>(httpClient_Error);

            this.SendMessage(package, (response) =>
            {

                // AdditionalData holds the schema as XML text. ReadSchema loads its tables, keys
                // and relations into dsSchema, where DataEntity later looks up primary keys and
                // child relations.
                StringReader reader = new StringReader(response.Result.AdditionalData.ToString());

                dsSchema.ReadXml(reader, XmlReadMode.ReadSchema);

                tables = new Dictionary<string, DataEntitySet>();
                foreach (DataTable table in dsSchema.Tables)
                {
                    // 实体模型匹配的时候是根据表名称来的
                    tables.Add(table.TableName, new DataEntitySet(this, table));
                }
                // Handlers run before SchemaLoaded is set, so inside them it still reads false.
                if (SchemaLoadCompleted != null)
                {
                    SchemaLoadCompleted(this, new EventArgs());
                }
                this.SchemaLoaded = true;
            });
        }

        /// <summary>
        /// Turns an HTTP failure into an Error event that carries the status and the response text.
        /// </summary>
        void httpClient_Error(object sender, HttpRequestErrorEventArgs e)
        {
            this.RaiseError(string.Format("http请求发生异常，状态编号：{0},\r\n{1}",e.Status,e.ResponseText));
        }
        #endregion

        #region Properties

        public string ServiceUrl
        {
            get { return this.url; }
        }

        public event EventHandler<ErrorEventArgs> Error;

        internal Queue PackageQueue
        {
            get { return packageQueue; }
            set { packageQueue = value; }
        }

        public bool SchemaLoaded { get; set; }
        public event EventHandler SchemaLoadCompleted;

        public Dictionary<string, DataEntitySet> Tables
        {
            get { return tables; }
            set { tables = value; }
        }
        #endregion

        #region Methods

        #region SendMessage
        public void SendMessage(DataServicePackage package)
        {
            SendMessage(package, null);
        }

        public void SendMessage(DataServicePackage package, Action<DataServicePackage> callback)
        {
            Guid packageID = Guid.NewGuid();
            SendMessage(packageID, package, callback);
        }

        /// <summary>
        /// Overwrites any ID already on the package. When callback is null the response body is
        /// never read; otherwise it is turned into a DataServicePackage and passed to the callback.
        /// </summary>
        public void SendMessage(Guid packageID, DataServicePackage package, Action<DataServicePackage> callback)
        {
            package.ID = packageID;

            httpClient.BeginPost(url, package, (response) =>
            {
                if (callback != null)
                {
                    DataServicePackage result = response.GetData<DataServicePackage>();
                    callback(result);
                }
            });
        }
        #endregion

        #region Update
        public void SaveChanges()
        {
            this.SaveChanges(RefreshMode.StoreWins);
        }
        /// <summary>
        /// locked is set here and cleared only in the response callback, after both success and
        /// failure. Entities are tagged with the batch ID so that AcceptChanges later touches just
        /// the entities sent in this request.
        /// </summary>
        public void SaveChanges(RefreshMode refreshMode)
        {
            this.locked = true;
            Guid packageID = Guid.NewGuid();

            //找出全部已修改的Entity
            List<DataEntity> entities = new List<DataEntity>();
            foreach (KeyValuePair<string, DataEntitySet> kvTable in this.Tables)
            {
                // ChangedEntities holds every entity whose state is not Unchanged, so additions
                // and deletions are sent along with edits.
                entities.AddRange(kvTable.Value.ChangedEntities);
            }
            foreach (DataEntity entity in entities)
            {
                entity.UpdateStub = packageID;
            }

            // 设置请求结构
            DataServicePackage package = new DataServicePackage();
            package.Command = "BatchUpdate";
            package.RefreshMode = refreshMode;
            package.Result = new ResultInfo();
            package.Result.AdditionalData = entities.ToByteArray();

            this.SendMessage(packageID, package, (result) =>
            {
                if (result.Result.OperationDone)
                {
                    foreach (KeyValuePair<string, DataEntitySet> table in this.tables)
                    {
                        // Each table commits only the entities whose UpdateStub equals the ID
                        // carried back in the response package.
                        table.Value.AcceptChanges(result.ID);
                    }
                }
                else
                {
                    this.RaiseError("批量更新失败");
                }
                this.locked = false;
            });
        }
        #endregion

        protected void RaiseError(string message)
        {
            if (this.Error != null)
            {
                this.Error(this, new ErrorEventArgs() { Message = message });
            }
        }
        #endregion

    }

}
