/*
 * Defines material beans built from server items and a MatData store that fetches them.
 * IMatBean.Read picks a subclass from the item's type_id and copies id, size, name and content
 * URL. Each subclass's Change applies its Url to one texture slot of the current house, except the
 * font bean, which loads the texture onto two text materials. MatData requests the custom list
 * first and then the official list, filing each item into the list registered for its type id.
 */
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// Base entry whose Change does nothing. No override shown reads the index argument.
/// </summary>
public class IMatBean {
    public int Id;
    public float Width;
    public float Height;
    public string Name;
    public string Url;
    public bool IsCustom;
    public IMatBean() { }
    public virtual void Change(int index) {
    }
    /// <summary>
    /// Returns the same instance so it can be chained directly after Read.
    /// </summary>
    public IMatBean SetIsCustom(bool v) {
        IsCustom = v;
        return this;
    }
    public static IMatBean Read(Assets.House.Scripts.App.Module.Seka.Services.DataItem item) {
        IMatBean Result = null;
        // Ids 1 to 9 each pick one subclass, matching the keys MatData registers. Any other id
        // leaves Result null, so the assignments below would throw, but MatData only calls Read
        // for ids in its dictionary.
        switch (item.type_id) {
            case 1:
                Result = new XingCaiMatBean();
                break;
            case 2:
                Result = new BoliMatBean();
                break;
            case 3:
                Result = new LQWMatBean();
                break;
            case 4:
                Result = new WallZhuanQiangMatBean();
                break;
            case 5:
                Result = new WallDLSMatBean();
                break;
            case 6:
                Result = new WallQiQiangMatBean();
                break;
            case 7:
                Result = new FloorMatBean();
                break;
            case 8:
                Result = new FontMatBean();
                break;
            case 9:
                Result = new SlantMatBean();
                break;
            default:
                break;
        }
        Result.Id = item.id;
        Result.Width = item.width;
        Result.Height = item.height;
        Result.Name = item.name;
        // The item's content field is used as the texture URL.
        Result.Url = item.content;
        return Result;
    }
    public string GetMinUrl() {
        int H = 75;
        int W = 100;
        // Appends a resize query bounded by 100 wide and 75 high. For example, a.jpg becomes
        // a.jpg?x-oss-process=image/resize,m_lfit,h_75,w_100.
        string MinUrl = string.Format("{0}?x-oss-process=image/resize,m_lfit,h_{1},w_{2}", Url, H, W);
        return MinUrl;
    }
}
public class XingCaiMatBean : IMatBean {
    public XingCaiMatBean() { }
    public override void Change(int index) {
        SunHouse.Bean.SunHouseBean.Cur().SetXingCaiTextureUrl(Url);
    }
}
public class BoliMatBean : IMatBean {
    public BoliMatBean() { }
    public override void Change(int index) {
        SunHouse.Bean.SunHouseBean.Cur().SetBoLiTextureUrl(Url);
    }
}
public class LQWMatBean : IMatBean {
    public LQWMatBean() { }
    public override void Change(int index) {
        SunHouse.Bean.SunHouseBean.Cur().SetLiQingWaTextureUrl(Url);
    }
}
public class WallDLSMatBean : IMatBean {
    public WallDLSMatBean() { }
    public override void Change(int index) {
        SunHouse.Bean.SunHouseBean.Cur().SetDaLiShiTextureUrl(Url);
    }
}
public class WallZhuanQiangMatBean : IMatBean {
    public WallZhuanQiangMatBean() { }
    public override void Change(int index) {
        SunHouse.Bean.SunHouseBean.Cur().SetZhuanQiangTextureUrl(Url);
    }
}
public class WallQiQiangMatBean : IMatBean {
    public WallQiQiangMatBean() { }
    public override void Change(int index) {
        SunHouse.Bean.SunHouseBean.Cur().SetQiQiangTextureUrl(Url);
    }
}
public class FloorMatBean : IMatBean {
    public FloorMatBean() { }
    public override void Change(int index) {
        SunHouse.Bean.SunHouseBean.Cur().SetFloorTextureUrl(Url);
    }
}
public class FontMatBean : IMatBean {
    public FontMatBean() { }
    public override void Change(int index) {
        // Loads the texture through ResouceUtil with the material path and sets it in the
        // callback. Both text materials are loaded from Resources, so the change reaches
        // everything sharing them.
        ResouceUtil.Instance().LoadTextureByUrl(Url, PathManager.MatPath(), (texture) => {
            var FontMat = UnityEngine.Resources.Load<UnityEngine.Material>("Materials/VTextDefalut");
            FontMat.mainTexture = texture;
            var FontEdgeMat = UnityEngine.Resources.Load<UnityEngine.Material>("Materials/VTextEdgeDefalut");
            FontEdgeMat.mainTexture = texture;
        });
    }
}
public class SlantMatBean : IMatBean {
    public SlantMatBean() { }
    public override void Change(int index) {
        SunHouse.Bean.SunHouseBean.Cur().SetSlantTextureUrl(Url);
    }
}
/// <summary>
/// Nine public lists, one per material type, also reachable by type id through _dic. Fetches only
/// append, so calling GetInfoFromServer again adds duplicate entries.
/// </summary>
public class MatData {
    public List<IMatBean> XingCaiList = new List<IMatBean>();
    public List<IMatBean> BoliList = new List<IMatBean>();
    public List<IMatBean> LQWList = new List<IMatBean>();
    public List<IMatBean> DalishiList = new List<IMatBean>();
    public List<IMatBean> ZhuangQiangList = new List<IMatBean>();
    public List<IMatBean> QiQiangList = new List<IMatBean>();
    public List<IMatBean> FloorList = new List<IMatBean>();
    public List<IMatBean> FontList = new List<IMatBean>();
    public List<IMatBean> SlantList = new List<IMatBean>();
    /// <summary>
    /// Key order follows Read's switch: 4 maps to ZhuangQiangList and 5 to DalishiList, even though
    /// those fields are declared the other way round.
    /// </summary>
    private Dictionary<int, List<IMatBean>> _dic = new Dictionary<int, List<IMatBean>>();
    public MatData() {
        _dic.Add(1, XingCaiList);
        _dic.Add(2, BoliList);
        _dic.Add(3, LQWList);
        _dic.Add(4, ZhuangQiangList);
        _dic.Add(5, DalishiList);
        _dic.Add(6, QiQiangList);
        _dic.Add(7, FloorList);
        _dic.Add(8, FontList);
        _dic.Add(9, SlantList);
    }
    public void GetInfoFromServer() {
        MatInfo();
    }
    private void OnMatFinish(BestHTTP.HTTPRequest req, BestHTTP.HTTPResponse res) {
        if (res != null && res.IsSuccess) {
            // A parse error is logged, but the finally block still starts the official request, so
            // official materials load even when the custom list is unreadable.
            try {
                var Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Assets.House.Scripts.App.Module.Seka.Services.Root>(res.DataAsText);
                Obj.data.ForEach(itr=> {
                    // Items whose type_id has no registered list are skipped, and custom items are
                    // marked with IsCustom true.
                    if (_dic.TryGetValue(itr.type_id, out var List)) {
                        List.Add(IMatBean.Read(itr).SetIsCustom(true));
                    }
                });
            }
            catch (System.Exception e) {
                UnityEngine.Debug.LogError(e.Message);
            }
            finally {
                OffialMatInfo();
            }
        }
        else {
            // A failed or missing response still moves on to the official list, so the two
            // requests always run in this order.
            OffialMatInfo();
        }
    }
    private void OnOffialFinish(BestHTTP.HTTPRequest req, BestHTTP.HTTPResponse res) {
        // The official fetch is the last step in the chain, and its failures are only logged, with
        // message and stack trace.
        if (res != null && res.IsSuccess) {
            try {
                var Obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Assets.House.Scripts.App.Module.Seka.Services.Root>(res.DataAsText);
                Obj.data.ForEach(itr => {
                    if (_dic.TryGetValue(itr.type_id, out var List)) {
                        List.Add(IMatBean.Read(itr).SetIsCustom(false));
                    }
                });
            }
            catch (System.Exception e) {
                UnityEngine.Debug.LogError(e.Message);
                UnityEngine.Debug.LogError(e.StackTrace);
            }
        }
    }
    private void MatInfo() {
        var MatInfoUrl = Assets.Comm.Scripts.SunHouseHelper.MatInfo();
        var Req = Assets.Comm.Scripts.SunHouseHelper.Request(MatInfoUrl, OnMatFinish, BestHTTP.HTTPMethods.Get);
        Req.Send();
    }
    private void OffialMatInfo() {
        var MatInfoUrl = Assets.Comm.Scripts.SunHouseHelper.OfficialMatInfo();
        var Req = Assets.Comm.Scripts.SunHouseHelper.Request(MatInfoUrl, OnOffialFinish, BestHTTP.HTTPMethods.Get);
        Req.Send();
    }
    /// <summary>
    /// Returns the first URL that contains name anywhere as a substring, so a short name can match
    /// an unintended entry. An empty string means no list holds a match.
    /// </summary>
    public string GetUrlByName(string name) {
        foreach (var item in _dic) {
            foreach (var item1 in item.Value) {
                if (item1.Url.Contains(name)) {
                    return item1.Url;
                }
            }
        }
        return string.Empty;
    }
}
