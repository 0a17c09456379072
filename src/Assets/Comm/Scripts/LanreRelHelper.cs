/*
 * Passes the customer request builder and the add, list and delete customer addresses straight to
 * SunHouseHelper, so both helpers yield the same requests and the same addresses.
 */
using BestHTTP;

namespace Assets.Comm.Scripts
{
    /// <summary>
    /// 客户接口的请求和地址。地址和请求头与 SunHouseHelper 的同名方法相同，这里直接转给它们。
    /// </summary>
    public static class LanreRelHelper
    {
        public static HTTPRequest Request(string uri, OnHttpResponseDelegate OnRequestFinish, HTTPMethods methods)
        {
            return SunHouseHelper.Request(uri, OnRequestFinish, methods);
        }

        //新增客户
        public static string AddCustomer()
        {
            return SunHouseHelper.AddCustomer();
        }

        //查询客户列表
        public static string CustomerList()
        {
            return SunHouseHelper.CustomerList();
        }

        //删除（修改）指定客户
        public static string CustomerDelete(int id)
        {
            // The id is passed through unchanged.
            return SunHouseHelper.CustomerDelete(id);
        }
    }
}
