using BestHTTP;
using FairyGUI;
using Record;
using SunHouse.Bean;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Comm.Scripts;
using Assets.House.Scripts.Net;
using Assets.Scripts.App.Core;
using System.Net;
using Assets.Scripts.Utils;
using Newtonsoft.Json;
using UnityEngine;


namespace Assets.Scripts.App.Module.Home
{
    using App = Assets.Scripts.App.Core.App;

    internal class RecordView : BaseView
    {
        private UIRecordView _view;

        public List<RecordBean> currentRecords = new List<RecordBean>();
        private List<RecordBean> myRecords = new List<RecordBean>();
        private List<RecordBean> singleDistributorRecords = new List<RecordBean>();
        private List<RecordBean> sigleFriendRecords = new List<RecordBean>();
        private List<RecordBean> allFriendRecords = new List<RecordBean>();
        private List<RecordBean> yearRecords = new List<RecordBean>();

        private List<UserInfo> ufriends = new List<UserInfo>();
        private List<Distributor> distributors = new List<Distributor>();
        private List<DistributorUnread> distributorUnreads = new List<DistributorUnread>();
        private List<FriendUnread> friendsUnreads = new List<FriendUnread>();
        



        
        public int renderType;
        private int myRecordsNum;
        private int friendRecordsNum;
        private int distributorRecordsNum;


        private int distributorUnreadCount;
        private int ufriendsUnreadCount;

        public RecordView()
        {
        }

        private void OnDestroy()
        {
            UIPackage.RemovePackage("UI/Record");
        }

        protected override void Awake()
        {
            UIPackage.AddPackage("UI/Record");
            RecordBinder.BindAll();
            _view = UIRecordView.CreateInstance();
            GRoot.inst.AddChild(_view);
            _view._btnMyRecord.onClick.Add(PullMyRecords);
            _view._btnFriendRecord.onClick.Add(PullUFriendList);
            _view._btnDistributorRecord.onClick.Add(PullDistributorsList);

            int thisYear = DateTime.Now.Year;
            var yearList = new string[thisYear - 2017 + 2];
            yearList[0] = "全部";
            for (int i = 1; i <= thisYear - 2017 + 1; i++)
            {
                yearList[i] = (2017 + i - 1).ToString();
            }

            _view._yearSelect.items = yearList;

            _view._yearSelect.onChanged.Add(() => { RenderRecordsItemWithYear(_view._yearSelect.selectedIndex); });

            _view._titleCom._btnBack.onClick.Add(() =>
            {
                UIManager<BaseView>.CloseAll();
                App.Schedule.ScheduleByFrameOnce(2, () => { UIManager<HomeView>.ShowView(); });
            });

            UpdateView();
            base.Awake();
        }

        private void RenderRecordsItemWithYear(int selectedIndex)
        {
            List<RecordBean> tempList = new List<RecordBean>();
            if (selectedIndex == 0)
            {
                RenderRecords(0);
            }
            else
            {
                string select = (2017 + selectedIndex - 1).ToString();

                foreach (var recordBean in myRecords)
                {
                    if (recordBean.CreateTime.Contains(select))
                    {
                        tempList.Add(recordBean);
                    }
                }

                yearRecords = tempList;

                RenderRecords(4);
            }
        }

        /// <summary>
        /// 角色判断
        /// </summary>
        public void UpdateView()
        {
            if (!SunHouseHelper.IsOrganization())
            {
                _view._btnDistributorRecord.visible = false;
                _view._labelSubCount.visible = false;
                _view._txtSubCount.visible = false;
            }
            else
            {
                _view._btnDistributorRecord.visible = true;
                _view._labelSubCount.visible = true;
                _view._txtSubCount.visible = true;
            }

            InitalRequest();
        }

        public void RequestUnReadCount()
        {
            string FriendUnRead = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.FriendUnRead");
            App.ShowWating("获取好友发送订单的未读数量中");
            SunHouseHelper.SendHttpRequest(FriendUnRead, (r, q) =>
            {
                ufriendsUnreadCount = 0;
                if (q == null)
                {
                    App.ShowMsg("服务端无响应！");
                    App.HideWating();
                    return;
                }
                if (q.IsSuccess)
                {
                    var data =
                        SunHouseHelper
                            .DeserializeBytes<ServerDataRoot<List<FriendUnread>>>(
                                q.Data);
                    friendsUnreads = data.data;
                    friendsUnreads.ForEach(u => { ufriendsUnreadCount += u.unread_count; });
                    UpdateUnReadCount();
                    App.ShowWating("获取好友发送订单的未读数量成功！");
                }
                else
                {
                    App.ShowMsg("获取好友发送订单的未读数量失败！");
                    App.HideWating();
                    Debug.LogError("获取好友发送订单的未读数量失败！" + q.StatusCode);
                }
                
                if (SunHouseHelper.IsDistributor())
                {
                    PullMyRecords();
                }
            }, HTTPMethods.Get);


            if (SunHouseHelper.IsOrganization())
            {
                var DistributorUnRead = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.DistributorUnRead");
                var url = string.Format(DistributorUnRead, SunHouseHelper.userInfo.organization.id);
                App.ShowWating("获取经销商发送订单的未读数量中");
                SunHouseHelper.SendHttpRequest(url, (r, q) =>
                {
                    distributorUnreadCount = 0;
                    if (q == null)
                    {
                        App.ShowMsg("服务端无响应！");
                        App.HideWating();
                        return;
                    }
                    if (q.IsSuccess)
                    {
                        var data =
                            SunHouseHelper
                                .DeserializeBytes<ServerDataRoot<List<DistributorUnread>>>(
                                    q.Data);
                        distributorUnreads = data.data;
                        distributorUnreads.ForEach(u => { distributorUnreadCount += u.unread_count; });
                        UpdateUnReadCount();
                        App.ShowWating("获取经销商发送订单的未读数量成功！");
                        PullMyRecords();
                    }
                    else
                    {
                        App.ShowMsg("获取经销商发送订单的未读数量失败！");
                        App.HideWating();
                        Debug.LogError("获取经销商发送订单的未读数量失败！" + q.StatusCode);
                    }
                }, HTTPMethods.Get);
            }
        }

        public void UpdateUnReadCount()
        {
            if (distributorUnreadCount > 0)
            {
                _view._btnDistributorRecord._unReadLabel.visible = true;
                if (distributorUnreadCount >= 99)
                {
                    _view._btnDistributorRecord._unReadLabel._txt.text = "99+";
                }
                else
                {
                    _view._btnDistributorRecord._unReadLabel._txt.text = distributorUnreadCount.ToString();
                }
            }
            else
            {
                _view._btnDistributorRecord._unReadLabel.visible = false;
            }

            if (ufriendsUnreadCount > 0)
            {
                _view._btnFriendRecord._unReadLabel.visible = true;
                if (ufriendsUnreadCount >= 99)
                {
                    _view._btnFriendRecord._unReadLabel._txt.text = "99+";
                }
                else
                {
                    _view._btnFriendRecord._unReadLabel._txt.text = ufriendsUnreadCount.ToString();
                }
            }
            else
            {
                _view._btnFriendRecord._unReadLabel.visible = false;
            }
        }

        public void PullMyRecords()
        {
            App.Data.RecordData.Records = new List<RecordBean>();

            App.ShowWating("正在下载我的订单！首次加载比较缓慢，请耐心等待！");
            SunHouseHelper.SendHttpRequest(SunHouseHelper.ApiOfGetMyRecords(), OnResponsePullMyRecord2, HTTPMethods.Get);
        }

        public void OnResponsePullMyRecord2(HTTPRequest originalrequest, HTTPResponse response)
        {
            if (response != null && response.IsSuccess)
            {
                var root = SunHouseHelper.DeserializeBytes<ServerDataRoot<List<ServerRecordData>>>(response.Data);
                var records = new List<RecordBean>();

                root.data.ForEach(itr =>
                {
                    var save = SunHouseHelper.DeserializeString<HouseSave>(itr.content);
                    var bean = save.ToRecordBean(itr);
                    records.Add(bean);
                    Debug.Log(bean.Id);
                    Debug.Log(bean.ImagePath());

                    //download file
                    var downLoadPath = bean.ImagePath();
                    var downLoadUrl = bean.ImageMinUrl();


                    if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(downLoadPath)))
                    {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(downLoadPath));
                    }
                    string filePath = downLoadUrl;
                    string[] filePathArray = downLoadUrl.Split(new char[] {'?'});
                    if (filePathArray != null && filePathArray.Length > 0)
                    {
                        filePath = filePathArray[0];
                    }
                    var fileName = System.IO.Path.GetFileName(filePath);
                    var target = System.IO.Path.GetDirectoryName(downLoadPath) + '/' + fileName;
                  
                    
                    if (!System.IO.File.Exists(target))
                    {
                        try
                        {
                            var wb = new WebClient();
                            wb.DownloadFile(downLoadUrl, target);
                        }
                        catch (WebException)
                        {
                           Debug.LogError("Error : " + itr.id);
                        }
                    }
                });

                myRecords = new List<RecordBean>(records);
                App.Data.RecordData.Records = myRecords;

                if (_view._yearSelect.selectedIndex == 0)
                {
                    UpdateCount();
                    RenderRecords(0);
                }
                else
                {
                    RenderRecordsItemWithYear(_view._yearSelect.selectedIndex);
                }
            }
            else
            {
                App.ShowMsg("下载我的订单失败");
            }

            App.HideWating();
        }

        private void OnResponsePullMyRecord(HTTPRequest oriRequest, HTTPResponse response)
        {
            if (response != null && response.IsSuccess)
            {
                var root = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<ServerRecordData>>>(response.Data);

                var records = new List<RecordBean>();

                root.data.data.ForEach(itr =>
                {
                    var save = SunHouseHelper.DeserializeString<HouseSave>(itr.content);
                    var bean = save.ToRecordBean(itr);
                    records.Add(bean);
                    
                });
                
                App.Data.RecordData.Records.AddRange(records);

                if (root.data.next_page_url != null && root.data.to < root.data.total)
                {
                    SunHouseHelper.SendHttpRequest(root.data.next_page_url, OnResponsePullDistributorRecords, HTTPMethods.Get);
                }
                else
                {
                    RenderRecords(0);
                }
            }
            else
            {
                App.ShowMsg("未能成功拉取该经销商的订单数据，请重试");
            }
            App.HideWating();
        }

        public void InitalRequest()
        {
            App.ShowWating("正在获取好友发送的订单数量！");
            
            var GetAllUFriendRecords = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.GetAllUFriendRecords");

            OnHttpResponseDelegate finishCallback = delegate(HTTPRequest r, HTTPResponse q)
            {
                if (q == null)
                {
                    App.ShowMsg("服务器未响应");
                    App.HideWating();
                    return;
                }

                if (q.IsSuccess)
                {
                    var root = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<ServerRecordData>>>(q.Data);
                    friendRecordsNum = root.data.total;
                    UpdateCount();
                    if (SunHouseHelper.IsDistributor())
                    {
                        RequestUnReadCount();
                    }
                }
                else
                {
                    App.ShowMsg("获取好友发送的订单数量失败");
                    App.HideWating();
                    Debug.LogError(q.StatusCode);
                }
            };
            SunHouseHelper.SendHttpRequest(GetAllUFriendRecords, finishCallback, HTTPMethods.Get);

            if (SunHouseHelper.IsOrganization())
            {
                App.ShowWating("正在获取经销商图库数量！");
                var GetAllDistributorRecords = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.GetAllDistributorRecords");
                var url = string.Format(GetAllDistributorRecords, SunHouseHelper.userInfo.organization.id);
                OnHttpResponseDelegate finishCallback2 = (r, q) =>
                {
                    if (q != null && q.IsSuccess)
                    {
                        var root = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<ServerRecordData>>>(q.Data);
                        distributorRecordsNum = root.data.total;
                        UpdateCount();
                        RequestUnReadCount();
                    }
                    else
                    {
                        App.ShowMsg("未能拉取经销商图库数量");
                        App.HideWating();
                        if (q != null) Debug.LogError(q.StatusCode);
                    }
                };
                SunHouseHelper.SendHttpRequest(url, finishCallback2, HTTPMethods.Get);
            }
        }
        
        private void UpdateCount()
        {
            myRecordsNum = App.Data.RecordData.Records.Count;
            _view._txtMyCount.text = myRecordsNum.ToString();
            _view._txtFriendCount.text = friendRecordsNum.ToString();
            _view._txtSubCount.text = distributorRecordsNum.ToString();
            _view._txtTotalCount.text = (myRecordsNum + friendRecordsNum + distributorRecordsNum).ToString();
        }

        private void PullDistributorsList()
        {
            _view._yearLabel.visible = false;
            _view._yearSelect.visible = false;
            distributors.Clear();
            if (SunHouseHelper.IsDistributor())
            {
                return;
            }
            var url = SunHouseHelper.GetCloudConfig("Api.GetDistributors");
            var fullUrl = string.Format(SunHouseHelper.ServerApiWeb + url, SunHouseHelper.userInfo.organization.id);
            App.ShowWating("加载中经销商列表中，请等待！");
            SunHouseHelper.SendHttpRequest(fullUrl, OnResponsePullDistributors, HTTPMethods.Get);
        }

        private void OnResponsePullDistributors(HTTPRequest r, HTTPResponse q)
        {
            if (q == null)
            {
                App.ShowMsg("服务器无响应！");
                App.HideWating();
                return;
            }
            if (q.IsSuccess)
            {
                var root = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<Distributor>>>(q.Data);
                distributors.AddRange(root.data.data);

                if (root.data.next_page_url != null && root.data.to < root.data.total)
                {
                    SunHouseHelper.SendHttpRequest(root.data.next_page_url, OnResponsePullDistributors, HTTPMethods.Get);
                }
                else
                {
                    RenderFriendList(1);
                    App.ShowMsg("请选择你所要查看的经销商！");
                    App.HideWating();
                }
            }
            else
            {
                App.ShowMsg("未能成功拉取经销商列表!");
                App.HideWating();
                Debug.LogError(q.StatusCode);
            }
        }

        private void PullUFriendList()
        {
            _view._yearLabel.visible = false;
            _view._yearSelect.visible = false;
            ufriends.Clear();
            App.ShowWating("加载中好友列表中，请等待！");
            var GetUFriendsList = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.GetUFriendsList");
            var url = string.Format(GetUFriendsList, SunHouseHelper.userInfo.id);
            SunHouseHelper.SendHttpRequest(url, OnPullUFriendsResponse, HTTPMethods.Get);
        }

        public void OnPullUFriendsResponse(HTTPRequest oriRequest, HTTPResponse response)
        {
            if (response != null && response.IsSuccess)
            {
                var root =
                    SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<UserInfo>>>(response.Data);
                ufriends.AddRange(root.data.data);

                if (root.data.to < root.data.total && root.data.next_page_url != null)
                {
                    SunHouseHelper.SendHttpRequest(root.data.next_page_url, OnPullUFriendsResponse, HTTPMethods.Get);
                }
                else
                {
                    RenderFriendList(0);
                    App.HideWating();
                }
            }
            else if (response != null && response.StatusCode == 400)
            {
                var root = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<ServerRecordData>>>(response.Data);
                if (root.code == 1)
                {
                    App.ShowMsg("暂未开放好友功能！");
                    _view._listCtrl.selectedIndex = 0;
                }
                else
                {
                    App.ShowMsg("未能成功拉取好友列表，请重试");
                    Debug.LogError(response.StatusCode);
                }
                App.HideWating();
            }
            else
            {
                App.ShowMsg("未能成功拉取好友列表，请重试");
                App.HideWating();
            }
            
        }

        private void OnRenderDistributorListItem(int index, GObject item)
        {
            UIFriendListItem cell = item as UIFriendListItem;
            Distributor distributor = distributors[index];
            cell._txtUsername.text = distributor.name;
            cell._unReadLabel.visible = false;

                distributorUnreads.ForEach(d =>
                {
                    if (d.distributor_id == distributor.id)
                    {
                        if (d.unread_count > 0)
                        {
                            cell._unReadLabel.visible = true;
                            cell._unReadLabel._txt.text = d.unread_count.ToString();
                        }
                        else
                        {
                            cell._unReadLabel.visible = false;
                        }
                    }
                });
            
            
            cell.data = distributor.id;
            cell.onClick.Add(StartPullDistributorRecord);
        }

        private void StartPullDistributorRecord(EventContext eventContext)
        {
            singleDistributorRecords.Clear();
            _view._listDistributorRecords.itemRenderer = null;
            _view._listDistributorRecords.numItems = 0;
            int id = (int)((GObject)eventContext.sender).data;
            var GetDistributorRecords = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.GetDistributorRecords");
            var url = string.Format(GetDistributorRecords, SunHouseHelper.userInfo.organization.id, id);
            App.ShowWating("加载此经销商的图库中，请等待！");
            SunHouseHelper.SendHttpRequest(url, OnResponsePullDistributorRecords, HTTPMethods.Get);
        }

        private void OnResponsePullDistributorRecords(HTTPRequest oriRequest, HTTPResponse response)
        {
            if (response != null && response.IsSuccess)
            {
                var root = SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<ServerRecordData>>>(response.Data);

                var records = new List<RecordBean>();

                root.data.data.ForEach(itr =>
                {
                    var save = SunHouseHelper.DeserializeString<HouseSave>(itr.content);
                    var bean = save.ToRecordBean(itr);
                    records.Add(bean);
                });
                singleDistributorRecords.AddRange(records);

                if (root.data.next_page_url != null && root.data.to < root.data.total)
                {
                    SunHouseHelper.SendHttpRequest(root.data.next_page_url, OnResponsePullDistributorRecords, HTTPMethods.Get);
                }
                else
                {
                    RenderRecords(1);
                }
            }
            else
            {
                App.ShowMsg("未能成功拉取该经销商的订单数据，请重试");
            }
            App.HideWating();
        }


        public void RenderFriendList(int type)
        {
            switch (type)
            {
                case 0:
                    _view._listFriend.SetVirtual();
                    _view._listFriend.itemRenderer = OnRenderFriendsListItem;
                    _view._listFriend.numItems = ufriends.Count;
                    break;
                case 1:
                    _view._listDistributors.SetVirtual();
                    _view._listDistributors.itemRenderer = OnRenderDistributorListItem;
                    _view._listDistributors.numItems = distributors.Count;
                    break;
                default:
                    break;
            }
        }

        private void OnRenderFriendsListItem(int index, GObject item)
        {
            UIFriendListItem cell = item as UIFriendListItem;
            UserInfo userInfo = ufriends[index];
            cell._txtUsername.text = userInfo.username;
            cell.data = userInfo;
            cell.onClick.Add(StartPullUFriendRecords);
            cell._unReadLabel.visible = false;
            
                friendsUnreads.ForEach(d =>
                {
                    if (d.sender_id == userInfo.id)
                    {
                        if (d.unread_count > 0)
                        {
                            cell._unReadLabel.visible = true;
                            cell._unReadLabel._txt.text = d.unread_count.ToString();
                        }
                        else
                        {
                            cell._unReadLabel.visible = false;
                        }
                    }
                });
            
        }

        private void StartPullUFriendRecords(EventContext context)
        {
            sigleFriendRecords.Clear();
            UserInfo friend =  ((GObject) context.sender).data as UserInfo;
            var GetRecordByUFriendSend = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.GetRecordByUFriendSend");
            var url = string.Format(GetRecordByUFriendSend, friend.id);
            App.ShowWating("正在查询该好友发送的订单");
            SunHouseHelper.SendHttpRequest(url, OnPullUFriendRecordResponse, HTTPMethods.Get);
        }

        private void OnPullUFriendRecordResponse(HTTPRequest originalrequest, HTTPResponse response)
        {
            if (response != null && response.IsSuccess)
            {
                var data =
                    SunHouseHelper.DeserializeBytes<ServerDataRoot<ServerPageData<ServerRecordData >>>(response.Data);

                var records = new List<RecordBean>();

                data.data.data.ForEach(itr =>
                {
                    var save = SunHouseHelper.DeserializeString<HouseSave>(itr.content);
                    var bean = save.ToRecordBean(itr);
                    records.Add(bean);
                });

                sigleFriendRecords.AddRange(records);

                if (data.data.next_page_url != null && data.data.to < data.data.total)
                {
                    SunHouseHelper.SendHttpRequest(data.data.next_page_url, OnPullUFriendRecordResponse, HTTPMethods.Get);
                }
                else
                {
                    RenderRecords(2);
                    App.HideWating();
                }
            }
            else
            {
                App.ShowMsg("拉取该好友的订单失败，请重试");
                App.HideWating();
                if (response != null) Debug.LogError(response.StatusCode);
            }
        }

        public void RenderRecords(int type)
        {
            renderType = type;
            switch (type)
            {
                case 0:

                    currentRecords = myRecords;
                    _view._listMyRecords.itemRenderer = OnRenderRecordsItem;
                    _view._listMyRecords.numItems = currentRecords.Count;

                    _view._listDistributorRecords.itemRenderer = null;
                    _view._listDistributorRecords.numItems = 0;

                    _view._listFriendRecords.numItems = 0;
                    _view._listFriendRecords.itemRenderer = null;

                    _view._yearLabel.visible = true;
                    _view._yearSelect.visible = true;
                    break;
                case 1:

                    currentRecords = singleDistributorRecords;
                    _view._listMyRecords.itemRenderer = null;
                    _view._listMyRecords.numItems = 0;
                    _view._listDistributorRecords.itemRenderer = OnRenderRecordsItem;
                    _view._listDistributorRecords.numItems = currentRecords.Count;

                    _view._listFriendRecords.numItems = 0;
                    _view._listFriendRecords.itemRenderer = null;

                    _view._yearLabel.visible = false;
                    _view._yearSelect.visible = false;
                    break;
                case 2:
                    currentRecords = sigleFriendRecords;
                    _view._listMyRecords.numItems = 0;
                    _view._listMyRecords.itemRenderer = null;
                    _view._listDistributorRecords.numItems = 0;
                    _view._listDistributorRecords.itemRenderer = null;
                    _view._listFriendRecords.itemRenderer = OnRenderRecordsItem;
                    _view._listFriendRecords.numItems = currentRecords.Count;

                    _view._yearLabel.visible = false;
                    _view._yearSelect.visible = false;

                    break;
                case 3:
                    currentRecords = allFriendRecords;
                    _view._listMyRecords.numItems = 0;
                    _view._listMyRecords.itemRenderer = null;
                    _view._listDistributorRecords.numItems = 0;
                    _view._listDistributorRecords.itemRenderer = null;
                    _view._listFriendRecords.itemRenderer = OnRenderRecordsItem;
                    _view._listFriendRecords.numItems = currentRecords.Count;

                    _view._yearLabel.visible = false;
                    _view._yearSelect.visible = false;
                    break;
                case 4:
                   
                        currentRecords = yearRecords;
                        _view._listMyRecords.itemRenderer = OnRenderRecordsItem;
                        _view._listMyRecords.numItems = currentRecords.Count;

                        _view._listDistributorRecords.itemRenderer = null;
                        _view._listDistributorRecords.numItems = 0;

                        _view._listFriendRecords.numItems = 0;
                        _view._listFriendRecords.itemRenderer = null;

                        _view._yearLabel.visible = true;
                        _view._yearSelect.visible = true;
                        break;
                default:
                    break;
            }
        }


        private void OnRecordRenderClick(EventContext context)
        {
            var bean = (RecordBean)(context.sender as GObject).data;
            if (bean == null)
            {
                Debug.LogError("CallBack has No Data");
                return;
            }

            App.ShowWating("获取中");
            if (!bean.FileExist())
            {
                Debug.Log("阳光房json文件不存在开始下载");
                DownloadManager.Download(bean.FileUrl(), bean.FilePath(), null, (err, e) =>
                {
                    App.HideWating();
                    App.ShowMsg("文件不存在");
                }, name =>
                {
                    Debug.Log("阳光房json文件下载完成，开始从本地加载");
                    LoadFile(bean);
                }, null);
            }
            else
            {
                LoadFile(bean);
            }
        }



        private void OnRecordDetailClick(EventContext context)
        {
            var bean = (RecordBean)(context.sender as GObject).data;
            if (bean == null)
            {
                Debug.LogError("CallBack has No Data");
                return;
            }
            var ReadRecord = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.ReadRecord");
            var url = string.Format(ReadRecord, bean.Id);
            SunHouseHelper.SendHttpRequest(url, delegate(HTTPRequest r, HTTPResponse q) { }, HTTPMethods.Post);
            var detailView = UIManager<RecordDetailView>.ShowView();
            detailView.UpdateView(bean);
            UIManager<RecordView>.HideView();
        }

        private void OnRenderRecordsItem(int index, GObject item)
        {
            UIRecordItem cell = item as UIRecordItem;
            RecordBean bean = currentRecords[index];
            LoadTexture(cell, bean);
            cell._txtName.text = bean.ShowName();
            cell._txtCreateTime.text = bean.ShowTime();
            if (bean.ServerRecordData.creator == null)
            {
                cell._txtFrom.text = string.Empty;
            }
            else
            {
                cell._txtFrom.text = bean.ServerRecordData.creator.username;
            }


            if (bean.ServerRecordData != null && bean.ServerRecordData.unread_house_shared_count > 0)
            {
                cell._unReadLabel.visible = true;
                cell._unReadLabel._txt.text = bean.ServerRecordData.unread_house_shared_count.ToString();
            }
            else
            {
                cell._unReadLabel.visible = false;
            }

            cell._imgHouse.onClick.Clear();
            cell._imgHouse.data = bean;
            cell._imgHouse.onClick.Add(OnRecordRenderClick);
            cell._imgHouse.onClick.Add(() =>
            {
                var ReadRecord = SunHouseHelper.ServerApiWeb + SunHouseHelper.GetCloudConfig("Api.ReadRecord");
                var url = string.Format(ReadRecord, bean.Id);
                SunHouseHelper.SendHttpRequest(url, delegate(HTTPRequest r, HTTPResponse q) { }, HTTPMethods.Post);
            });


            cell._btnMore.onClick.Clear();
            cell._btnMore.data = bean;
            cell._btnMore.onClick.Add(OnRecordDetailClick);
        }

        public void LoadFile(RecordBean bean)
        {
            if (!bean.FileExist())
            {
                App.ShowMsg("文件丢失");
                return;
            }

            var sunHouse = SunHouseBean.CreateFromJson(System.IO.File.ReadAllText(bean.FilePath()));
            UIManager<BaseView>.CloseAll();
            SceneMgr.LoadScene(AppConstant.Scene.DesignScene);
            sunHouse.Name = bean.Name;
            App.Data.RecordData.CurRecord = bean;
            App.Data.SunHouseData.CurSunHouse = sunHouse;
            App.HideWating();
        }

        private void LoadTexture(UIRecordItem cell, RecordBean bean)
        {
            var filePath = bean.ImagePath();
            var downLoadUrl = bean.ImageMinUrl();
            var fileName = System.IO.Path.GetFileName(filePath);
            ResouceUtil.Instance().LoadTextureByUrl(downLoadUrl, filePath.Replace(fileName, string.Empty), texture =>
            {
                cell._imgHouse.texture = new NTexture(texture);
            });
        }

        protected override GComponent GetUIInstance()
        {
            return _view;
        }
    }
}
