/*
 * Calls the template endpoint at BaseUrl + "template". SaveTmp posts a JSON body with the token,
 * app id, domain id and a fixed name and json. GetTmpList sends the same identifiers as query
 * parameters and logs the reply. Both read the token and domain id from App.Data.UserData, so a
 * login and a domain lookup must fill them first.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Core;
using Newtonsoft.Json;
using SunHouse.Bean;
using UnityEngine;
using Request = BestHTTP.HTTPRequest;
using Assets.House.Scripts.App.Service;


public class SunHouseTtempleService : BaseService
{
    public SunHouseTtempleService()
        : base()
    {

    }

    public void SaveTmp()
    {
        string url = BaseUrl+"template";
        var par = new Dictionary<string, string>
        {
            {"access_token",App.Data.UserData.Token},
            {"app_id",AccessToken_ID},
            {"domain_id",App.Data.UserData.DoMainId},
            {"name","test"},
            {"json","this is a test json"},
        };

        // No callback is passed, so the server's reply is discarded.
        Post(url, DefaultHead(), JsonConvert.SerializeObject(par));
    }

    public void GetTmpList()
    {
        string url = BaseUrl + "template";
        var par = new Dictionary<string, string>
        {
            {"access_token",App.Data.UserData.Token},
            {"app_id",AccessToken_ID},
            {"domain_id",App.Data.UserData.DoMainId},
        };

        // Produces, e.g., ".../template?access_token=t&app_id=x&domain_id=d".
        url = AppendPar(url, par);

        Get(url,DefaultHead(), ret =>
        {
            Debug.Log(ret);
        });
    }
}
