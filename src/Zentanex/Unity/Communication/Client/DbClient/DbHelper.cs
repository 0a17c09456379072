/*
 * Sends database commands to a remote data service over HTTP and hands the decoded result back
 * through a callback. Each public method names a command, builds or takes a Query, and goes
 * through CreateDBOperation. That method posts the compressed query bytes through the shared
 * HttpClient queue. The reply is parsed into a ResultInfo once the client's update loop delivers
 * it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Zentanex.Unity.Communication;
using Zentanex.Unity.Communication.Client.Models;

namespace Zentanex.Unity.Communication.Client.DbClient
{
    public class DbHelper
    {
        private HttpClient httpClient = null;

        public DbHelper(string connectionUrl)
        {
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
            ConnectionUrl = connectionUrl;
        }


        public string ConnectionUrl
        {
            get;
            set;
        }

        /// <summary>
        /// The command travels in the URL: a ConnectionUrl of "/data" with "ExecuteScalar" posts to
        /// "/data?Command=ExecuteScalar". The callback runs only for status 200 responses; on any
        /// other status HttpClient raises its Error event and no ResultInfo is produced.
        /// </summary>
        private void CreateDBOperation(string command, Query query, Action<ResultInfo> callback)
        {
            httpClient.BeginPostHttpContent(ConnectionUrl + "?Command=" + command, query.ToArray(), delegate(byte[] buffer)
            {
                ResultInfo result = ResultInfo.Create(buffer);
                callback(result);
            });
        }


        public void CreateDataSet(Query query, Action<ResultInfo> callback)
        {
            CreateDBOperation("CreateDataSet", query, callback);
        }

        public void ExecuteScalar(Query query, Action<ResultInfo> callback)
        {
            CreateDBOperation("ExecuteScalar", query, callback);
        }

        public void ExecuteNonQuery(Query query, Action<ResultInfo> callback)
        {
            CreateDBOperation("ExecuteNonQuery", query, callback);
        }

        public void CreateDataSetSchema(string tableName, Action<ResultInfo> callback)
        {
            Query query = new Query();
            query.CommandText = tableName;
            CreateDBOperation("CreateDataSetSchema", query, callback);
        }

        public void UpdateDataSet(DataSet ds, string tableName, Action<ResultInfo> callback)
        {
            Query query = new Query();
            query.CommandText = tableName;
            query.DataSet = ds;

            CreateDBOperation("UpdateDataSet", query, callback);
        }
    }


}
