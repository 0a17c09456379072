/*
 * Drives the screen for one saved record; UpdateView must be called with that record after the
 * view is created. It fills in the name, date, thumbnail, customer block and send or receive
 * history. The buttons then act on the record held in _record: renaming through RecordBean.ReName,
 * deleting and copying through server requests, showing a report or a share QR code, and sending
 * the record to a friend or to the organization. Friends are gathered page by page into ufriends
 * before their list renders. Closing and deleting open other views one or two frames later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Comm.Scripts;
using Assets.House.Scripts.Net;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Module.Home;
using BestHTTP;
using FairyGUI;
using RecordDetail;
using UnityEngine;

class RecordDetailView : BaseView
{

    private UIRecordDetailView _view;
    private RecordBean _record;
    /// <summary>
    /// Friends collected across every page of the friends request; StartPullUFriendsList clears it
    /// before each pull.
    /// </summary>
    private List<UserInfo> ufriends = new List<UserInfo>();
    /// <summary>
    /// Replaced wholesale by each history response; RenderHistoryList reads it by index.
    /// </summary>
    private List<SendHistoryItem> sendHistories = new List<SendHistoryItem>();
    private int _retryTimes;
    private List<string> ErrorCodeList = new List<string>(); //操作失败的记录列表

    protected override GComponent GetUIInstance()
    {
      
        return _view;
    }

    /// <summary>
    /// Removes the UI package that Awake added, so the two calls pair over the view's lifetime.
    /// </summary>
    void OnDestroy()
    {
        UIPackage.RemovePackage("UI/RecordDetail");
    }

    /// <summary>
    /// The package must be added and the binders registered before CreateInstance, so the created
    /// component and its children get their typed classes.
    /// </summary>
    protected override void Awake()
    {
        UIPackage.AddPackage("UI/RecordDetail");
        RecordDetailBinder.BindAll();
        _view =  UIRecordDetailView.CreateInstance();
        GRoot.inst.AddChild(_view);
        _view._titleCom._btnBack.onClick.Add(() =>
        {
            UIManager<RecordDetailView>.CloseView();

            // Shows the record list two frames later, after the close has taken effect.
            App.Schedule.ScheduleByFrameOnce(2, () =>
            {
                UIManager<RecordView>.ShowView();
            });
        });
        _view._btnDel.onClick.Add(OnDel);
        _view._btnSelect.onClick.Add(OnSelect);
        _view._btnClear.onClick.Add(OnClear);
        _view._btnCopy.onClick.Add(OnCopy);
        _view._btnBaobiao.onClick.Add(OnReport);
        _view._btnShareWeb.onClick.Add(OnShareWeb);
        this._view._btnSend.onClick.Add(StartPullUFriendsList);
        // On mobile, renaming waits for the button. Elsewhere the button is hidden, and submitting
        // the name field starts the rename.
        if(Application.isMobilePlatform)
        {
            _view._btnRename.onClick.Add(OnReName);
        }
        else
        {
            _view._btnRename.visible = false;
            _view._txtName.inputTextField.onSubmit.Add(OnReName);
        }
    }


    /// <summary>
    /// Shows the self label when the current user is the sender or the receiver, and otherwise the
    /// other user's name. For the status text, an entry whose id equals the record's Id gets the
    /// in-reading label, a null read_at gets the unread label, and any other entry shows its read
    /// time followed by the read suffix. The panel is hidden when there are no entries. Setting
    /// numItems makes the list call the renderer for each index.
    /// </summary>
    private void RenderHistoryList()
    {
        var renderer = new ListItemRenderer((int index, GObject item) =>{
            var itemView = item as UIHistoryItem;
            itemView._txtSendTime.text = sendHistories[index].created_at;
            if(sendHistories[index].sender_id == SunHouseHelper.userInfo.id)
            {
                itemView._txtSender.text = "我";
	        }             
            else
            {
                itemView._txtSender.text = sendHistories[index].sender.username;
            }
            if (sendHistories[index].user_id == SunHouseHelper.userInfo.id)
            {
                itemView._txtReceiver.text = "我";
            }             
            else
            {
                itemView._txtReceiver.text = sendHistories[index].user.username;
            }

            //判断已读和未读
            string read_at = sendHistories[index].read_at;
            if (sendHistories[index].id == this._record.Id)
            {
                itemView._txtReceiveTime.text = "正在读取";
            }
            else if (read_at == null)
            {
                itemView._txtReceiveTime.text = "未读";
            }
            else
            {
                itemView._txtReceiveTime.text = read_at + "已读";
            }
        });
        if(this.sendHistories.Count > 0)
        {
            this._view._sendHistoryView.visible = true;
            this._view._sendHistoryView._listHistories.itemRenderer = renderer;
            this._view._sendHistoryView._listHistories.numItems = this.sendHistories.Count;
        }
        else
        {
            this._view._sendHistoryView.visible = false;
        }

    }

    /// <summary>
    /// Clears earlier results and requests the first page; OnPullUFriendsResponse then follows
    /// next_page_url until it is done. The configured URL is a format string whose {0} receives the
    /// user id.
    /// </summary>
    public void StartPullUFriendsList()
    {
        this.ufriends.Clear();
        var url = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.GetUFriendsList");
        var url1 = string.Format(url,SunHouseHelper.userInfo.id);

        SunHouseHelper.SendHttpRequest(url1, OnPullUFriendsResponse, HTTPMethods.Get);

    }

    public void OnPullUFriendsResponse(HTTPRequest oriRequest, HTTPResponse response)
    {
        if (response == null)
        {
            App.ShowMsg("服务器无任何响应！");
            return;
        }
        if (response.IsSuccess)
        {
            var ufriend_res = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<UserInfo>>>(response.Data);
            this.ufriends.AddRange(ufriend_res.data.data);
            // Paging continues while the last item index "to" is below "total" and a next page URL
            // exists. For example, to 15 of total 40 fetches the next page, while to 40 of 40
            // renders the list with every friend collected so far.
            if (ufriend_res.data.to < ufriend_res.data.total && ufriend_res.data.next_page_url != null)
            {
                SunHouseHelper.SendHttpRequest(ufriend_res.data.next_page_url, OnPullUFriendsResponse, HTTPMethods.Get);
            }
            else
            {
                this.RenderFriendList(0);
            }
        }
        else if(response.StatusCode == 400)
        {
            var ufriend_res = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<UserInfo>>>(response.Data);
            if(ufriend_res.code == 1)
            {
                App.ShowMsg("您没有任何好友，只能发送给厂家！");
                _view._firendList.visible = true;
            }
        }
        // Reached after both successful and unsuccessful replies, but not after a null response.
        App.HideWating();
    }

    /// <summary>
    /// Only type 0, the friends list, fills the list; any other value only shows the panel.
    /// </summary>
    private void RenderFriendList(int type)
    {
        this._view._firendList.visible = true;
        switch (type){
            case 0:
                this._view._firendList._listFriends.itemRenderer = this.OnRenderUFriendItem;
                this._view._firendList._listFriends.numItems = this.ufriends.Count;
                break;
            case 1:
                break;
            default:
                break;
        }

    }

    private void OnRenderUFriendItem(int index, GObject item)
    {
        UIFriendListItem itemView = item as UIFriendListItem;
        itemView._txtUsername.text = this.ufriends[index].username;
        // The UserInfo is stored in the item's data so the click handler can read which friend was
        // chosen.
        itemView.data = this.ufriends[index];
        itemView.onClick.Add(this.OnUFriendItemClick);
    }

    /// <summary>
    /// Sets the bearer token and XMLHttpRequest headers on the request itself, and posts the
    /// receiving user's id together with the record id as house_id.
    /// </summary>
    private void OnUFriendItemClick(EventContext context)
    {
        UserInfo item = context.sender.data as UserInfo;
        var url = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.SendRecordToUFriend");
        var req = new HTTPRequest(new Uri(url), HTTPMethods.Post, OnSendRecordToUFriendResponse);
        req.SetHeader("Authorization","Bearer " + SunHouseHelper.Access_token);
        req.SetHeader("X-Requested-With", "XMLHttpRequest");
        req.AddField("user_id",item.id.ToString());
        req.AddField("house_id", this._record.Id.ToString());
        req.Send();
    }

    /// <summary>
    /// Body code 0 counts as sent, and a 400 reply shows no message. Whenever a response exists,
    /// the friend panel closes and UpdateView runs again on the same record, which also fetches the
    /// history again.
    /// </summary>
    private void OnSendRecordToUFriendResponse(HTTPRequest originalrequest, HTTPResponse response)
    {
        if (response == null)
        {
            App.ShowMsg("服务器无任何返回！");
            return;
        }
        if (response.IsSuccess)
        {
            var ufriend_res = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<Distributor>>>(response.Data);
            if (ufriend_res.code == 0)
            {
                App.ShowMsg("发送成功！");
            }
            else
            {
                App.ShowMsg("发送失败，请重试！");

            }

        }
        else
        {
            if(response.StatusCode != 400)
            {
                App.ShowMsg("发送失败，请重试！");
                Debug.LogError(response.StatusCode);
            }

        }
        this._view._firendList.visible = false;
        this.UpdateView(this._record);
    }

    /// <summary>
    /// Builds the record's simulator page address from the server base and the record Id, and shows
    /// it as a QR code in a separate view.
    /// </summary>
    private void OnShareWeb(EventContext context)
    {
        var houseId = this._record.Id;
        string url = string.Format("{0}/admin/resources/{1}/simulator", SunHouseHelper.ServerApiWeb, houseId);
        var view = UIManager<QRCodeView>.ShowView();
        view.ShowQRCode(url);
    }

    private void OnReport(EventContext context)
    {
        var viewReport = UIManager<ReportInfoView>.ShowView();
        viewReport.UpdateView(this._record);
    }



    /// <summary>
    /// Copies a record under a new GUID name. The local .json is copied, after being downloaded if
    /// it is missing, and the .jpg is copied as well. The copies are uploaded image first, then
    /// data. Finally a new resource is posted whose content is the original content with the old
    /// json file name swapped for the new one. Each step runs only if the one before it succeeded.
    /// </summary>
    private void OnCopy(EventContext context)
    {
        if (_record.ServerRecordData == null)
        {
            App.ShowMsg("复制失败!");
            return;
        }
        string guid = System.Guid.NewGuid().ToString(); //新文件名为guid
        string originalName = System.IO.Path.GetFileNameWithoutExtension(_record.Path);//获取原文件名
        string originJsonFilePath = _record.Path + ".json"; //旧文件完整路径
        // Replace swaps every occurrence of the old base name for the GUID in the full path, so a
        // path ending in abc.json becomes one ending in the GUID followed by .json.
        string newJsonFilePath = originJsonFilePath.Replace(originalName, guid); //新文件完整路径
        string originJsonFilePathWithExtension = System.IO.Path.GetFileName(originJsonFilePath);
        string newJsonFilePathWithExtension = originJsonFilePathWithExtension.Replace(originalName, guid);
        
        string originImageFilePath = this._record.Path + ".jpg";
        string newImageFilePath = originImageFilePath.Replace(originalName, guid);

        // The download's success callback calls startUpload, which is assigned below.
        Action startUpload = null;
        // True only when the json already existed locally; in that case startUpload runs at the
        // end of this method, and otherwise the download callback starts it.
        bool jsonCopied = false;
        //需要检测文件是否存在，不存在则下载json文件
        if (!File.Exists(originJsonFilePath))
        {
            string Url = "http://records.example/SunHouse/Records/" + originJsonFilePathWithExtension;
            Assets.House.Scripts.Net.DownloadManager.Download(Url, originJsonFilePath, null, (string err, Exception e) => {
                App.HideWating();
                App.ShowMsg("文件不存在");
            }, name => {
                File.Copy(originJsonFilePath, newJsonFilePath);
                startUpload();
            }, null);
        }
        else
        {
            File.Copy(originJsonFilePath, newJsonFilePath);
            jsonCopied = true;
        }

        startUpload = () =>
        {
        // File.Copy throws if the source image is missing or the target already exists.
        File.Copy(originImageFilePath, newImageFilePath);

        SingletonBehaviour<FileUpload>.instance.UploadSunHouseFile(newImageFilePath, (info) =>
        {
            if (info.Success)
            {
                SingletonBehaviour<FileUpload>.instance.UploadSunHouseFile(newJsonFilePath, (info2) =>
                {
                    if (info2.Success)
                    {
                        var api2 = SunHouseHelper.ApiOfSendResources;
                        var req2 = SunHouseHelper.Request(api2, (reqs2, res2) =>
                        {
                            if (res2.IsSuccess)
                            {
                                // On success every view closes and the record list appears two
                                // frames later.
                                UIManager<BaseView>.CloseAll();
                                App.Schedule.ScheduleByFrameOnce(2, () =>
                                {
                                    UIManager<RecordView>.ShowView();
                                });

                                App.ShowMsg("复制成功");
                            }

                        }, HTTPMethods.Post);
                        // The copy is named after the original, with the copy suffix added.
                        var name = _record.Name + "副本";
                        req2.AddField("name", name);
                        // The content refers to the data file by name, so the old file name is
                        // replaced to point at the uploaded copy.
                        req2.AddField("content", _record.ServerRecordData.content.Replace(originJsonFilePathWithExtension, newJsonFilePathWithExtension));
                        req2.Send();
                    }
                    else
                    {
                        Debug.LogError(info2.ErrorCode);
                        App.ShowMsg("复制失败!");
                    }

                });

            }
            else
            {
                Debug.LogError(info.ErrorCode);
                App.ShowMsg("复制失败!");
            }
        });
        };
        if (jsonCopied)
            startUpload();


     

    }

    private void OnClear(EventContext context)
    {
    }

    private void OnSelect(EventContext context)
    {
    }

    /// <summary>
    /// Rejects empty text or a lone dot and restores the old name. An unchanged name shows the
    /// renamed message without sending a request. After the server accepts the rename, the matching
    /// record in RecordView's current list gets the new name and that list renders again.
    /// </summary>
    private void OnReName(EventContext context)
    {
        string name = this._view._txtName.text;
        if (String.IsNullOrEmpty(name) || name == ".")
        {
            App.ShowMsg("非法字符串，请重新输入！");
            _view._txtName.text = this._record.Name;
            return;
        }
        if (name.Equals(_record.Name))
        {
            App.ShowMsg("已重命名");
            return;
        }

        _record.ReName(name, (req, res) =>
        {
            if (res.IsSuccess)
            {
                App.ShowMsg("已重命名");
                var recordView = UIManager<RecordView>.GetView();
                var recordBean = recordView.currentRecords.Find(bean => bean.Id == this._record.Id);
                recordBean.Name = name;
                recordView.RenderRecords(recordView.renderType);
            }
            else
            {
                App.ShowMsg("操作失败");
            }
        });
    }


    private void OnDel(EventContext context)
    {
        // Asks for confirmation first. The delete goes to the same update endpoint that renaming
        // uses, but with the DELETE method.
        App.ShowDilog("确定删除该记录?此操作无法撤销!",()=>{

            // The record is removed locally only after the server accepts the delete.
            var httpReq=	SunHouseHelper.Request(SunHouseHelper.ApiOfUpdateRecord(_record.Id),(req,res)=>{
                if (res == null || !res.IsSuccess)
                {
                    App.ShowMsg("操作失败");
                    return;
                }
                App.Data.RecordData.Records.Remove(_record);
                App.ShowMsg("删除成功");
                UIManager<BaseView>.CloseAll();
				// After every view is closed, the home view opens one frame later.
				App.Schedule.ScheduleByFrameOnce(1, () =>
				{
						UIManager<HomeView>.ShowView();
				});
			}, HTTPMethods.Delete);
			httpReq.Send();

		},null,"提示");

	}

    protected override void Start()
    {
        base.Start();
    }


    /// <summary>
    /// apiKey picks the send or receive history endpoint from cloud config, and its {0} takes the
    /// record Id. The old list is cleared before the null check, so a null response leaves it empty
    /// without rendering again.
    /// </summary>
    private void GetSendHistory(string apiKey)
    {
        var url = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig(apiKey);
        var url1 = string.Format(url, this._record.Id);
        SunHouseHelper.SendHttpRequest(url1,(r,q)=>{
            this.sendHistories.Clear();
            if (q == null)
            {
                App.ShowMsg("服务器无响应！");
                return;
            }
            if (q.IsSuccess)
            {
                var sendHisRes = SunHouseHelper.DeserializeBytes<ServerDataRoot<List<SendHistoryItem>>>(q.Data);
                this.sendHistories = sendHisRes.data;
                this.RenderHistoryList();

            }
            else
            {
                Debug.LogError(q.StatusCode);
            }
        }, BestHTTP.HTTPMethods.Get);
    }


    /// <summary>
    /// Stores rec as the record every handler acts on, then sets up the screen from it. Users
    /// outside an organization get the send-to-organization button. onClick.Set replaces any
    /// handler left from an earlier call, so repeated updates still send only one request per
    /// click.
    /// </summary>
    public void UpdateView(RecordBean rec)
    {
        _record = rec;
        if (!SunHouseHelper.IsOrganization())
        {
            _view._firendList._btnSendToOriganization.visible = true;
            _view._firendList._btnSendToOriganization.onClick.Set(() =>
            {
                var url = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.SendRecordToOrganization");
                var url1 = string.Format(url, _record.Id);

                App.ShowWating("正在发送，请稍等！");

                SunHouseHelper.SendHttpRequest(url1, (r, response) => {
                    if (response == null)
                    {
                        App.ShowMsg("服务器无任何响应！");
                        App.HideWating();
                        return;
                    }
                    if (response.IsSuccess)
                    {
                        var ufriend_res = SunHouseHelper.DeserializeBytes<ServerDataRoot<string>>(response.Data);
                        if (ufriend_res.code == 0)
                        {
                            App.ShowMsg("发送成功！");
                        }
                    }
                    else
                    {
                        App.ShowMsg("发送失败，请重试！");
                    }
                    App.HideWating();
                    this.GetSendHistory("Api.GetRecordSendHistory");
                }, HTTPMethods.Post);
            });
        }
        // The history title reads as sent when the record has no known creator or the current user
        // created it, and as received otherwise.
        if(_record.ServerRecordData == null || _record.ServerRecordData.creator == null || _record.ServerRecordData.creator.id == SunHouseHelper.userInfo.id)
        {
            this._view._sendHistoryView._txtTitle.text = "发送记录";
        }
        else
        {
            this._view._sendHistoryView._txtTitle.text = "接收记录";
        }
        this._view._firendList._btnClose.onClick.Add(() =>
        {
            this._view._firendList.visible = false;
        });

        base.Awake();
        //经销商用户
        if (_record.ServerRecordData != null && _record.ServerRecordData.creator != null && _record.ServerRecordData.creator.id != SunHouseHelper.userInfo.id)
        {
            this._view._btnSend.visible = false;
        }
        // Records the current user created load send history, and other users' records load
        // receive history. Records with no server data or no creator fall back to send history and
        // log an error.
        if(_record.ServerRecordData != null && _record.ServerRecordData.creator != null)
        {
            if (_record.ServerRecordData.creator.id == SunHouseHelper.userInfo.id)
            {
                this.GetSendHistory("Api.GetRecordSendHistory");
            }
            else
            {
                this.GetSendHistory("Api.GetRecordReceiveHistory");
            }
        }
        else
        {
            this.GetSendHistory("Api.GetRecordSendHistory");
            Debug.LogError("ServerRecordData == null");
        }

        // Organization users get controller index 1 and no customer block. Other users get index
        // 0, and the customer block shows only when the record has a customer.
        bool isOrga = SunHouseHelper.userInfo.organization != null;
        if (isOrga)
        {
            _view._typeCtr.selectedIndex = 1;
        }
        else
        {
            _view._typeCtr.selectedIndex = 0;
        }

        LoadTexture(_view._imgHouse, rec);
        _view._txtName.text = rec.ShowName();
        _view._txtCreateTime.text = rec.CreateTime;

        if (!isOrga)
        {
            _view._itemCustomer.visible = true;

            if (rec.customer != null)
            {
                // All four fields are made read-only, and the number field shows a label text
                // instead of a number.
                UICustomerItem customerItem = _view._itemCustomer;
                customerItem._txtName.editable = false;
                customerItem._txtNum.editable = false;
                customerItem._txtTel.editable = false;
                customerItem._txtAddress.editable = false;

                customerItem._txtNum.text = "客户信息";
                customerItem._txtName.text = rec.customer.name;
                customerItem._txtTel.text = rec.customer.tel;
                // The address is the province name, city name and street address joined with no
                // separator.
                customerItem._txtAddress.text = AppModule.GetIns().AddressData.GetShengName(rec.customer.province_id) + AppModule.GetIns().AddressData.GetShiName(rec.customer.province_id, rec.customer.city_id) + rec.customer.address;
            }
            else
            {
                _view._itemCustomer.visible = false;
            }
        }
        else
        {
            _view._itemCustomer.visible = false;

        }
    }

    private void OnRenderHistoryListItem(int index, GObject item)
    {
        
    }

    /// <summary>
    /// Requests the resized thumbnail URL and passes the local image path with its file name
    /// removed. The callback wraps the loaded texture for the loader.
    /// </summary>
    private void LoadTexture(GLoader cell, RecordBean bean)
    {
        string imagePath = bean.ImagePath();
        string url = bean.ImageMinUrl();
        var name = Path.GetFileName(imagePath);
        ResouceUtil.Instance().LoadTextureByUrl(url, imagePath.Replace(name, string.Empty), texture =>
        {
            cell.texture = new NTexture(texture);
        });
    }
}
