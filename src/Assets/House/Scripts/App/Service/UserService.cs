/*
 * Sends user-centre requests through BaseService's Post and Get and hands the raw reply string to
 * the caller's callback, with no parsing here. Login posts an OAuth password-grant body.
 * GetDomainId reads the token stored in the app's user data, so it gives a useful request only
 * after a login has stored one. LoginRet and DoMainData are field records that callers can fill
 * from those reply strings with Newtonsoft.
 */
using BestHTTP;
using System;
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Newtonsoft.Json;
using UnityEngine;
using Request = BestHTTP.HTTPRequest;
using Login;

namespace Assets.House.Scripts.App.Service
{
    public class LoginRetData
    {
        public string access_token;
        public string token_type;
        public string expires_in;
        public string refresh_token;
    }

    public class LoginRet
    {
        public string code;
        public string message;
        public LoginRetData data;
    }

    public class DoMainItem
    {
        public string id;
        public string name;
        public string description;
    }

    public class DoMainData
    {
        public int code;
        public string message;
        public Dictionary<string, DoMainItem> data;
    }

    internal class UserService : BaseService
    {
        public UserService()
            : base()
        {

        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="pwd"></param>
        /// <param name="ret"></param>
        public void Login(string username, string pwd, Action<string> ret)
        {
            var head = new Dictionary<string, string>()
            {
                {"Content-Type","application/json; charset=UTF-8"}
            };

            // Client id and secret come from BaseService statics, and grant_type "password" asks
            // the server to trade username and password for a token.
            var para = new Dictionary<string, string>()
            {
                {"client_id",BaseService.AccessToken_ID},
                {"client_secret",BaseService.AccessToken_Secret},
                {"grant_type","password"},
                {"username",username},
                {"password",pwd}
            };

            // Produces one flat JSON object of string values, e.g.
            // {"client_id":"...","grant_type":"password","username":"u","password":"p"}.
            string json = JsonConvert.SerializeObject(para);
            string url = BaseService.UCenterApiWeb + "/api/oauth/accessToken";
            // ret receives whatever HttpManager.DoPost passes back; the token fields still have to
            // be extracted by the caller.
            Post(url,head,json,ret);
        }

        /// <summary>
        /// 获取domainid
        /// </summary>
        /// <param name="action"></param>
        public void GetDomainId(Action<string> action)
        {
            // If no login has run yet, this is whatever UserData.Token currently holds.
            string AccessToken = AppModule.GetIns().UserData.Token;
            // The token is joined into the query string exactly as stored.
            string url = BaseService.UCenterApiWeb + "/api/user/domain?access_token=" + AccessToken;

            var head = new Dictionary<string, string>()
            {
                {"Content-Type","application/json; charset=UTF-8"}
            };

            // The content-type header is sent even though a GET carries no body here.
            Get(url,head,action);
        }
    }
}
