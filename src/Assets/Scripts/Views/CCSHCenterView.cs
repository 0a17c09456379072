/*
 * Drives the sun house design scene's edit history and its saving and loading. DoCommandCtr sends
 * each incoming parameter object to Undo, Redo, Delete, an update or a creation. Every new command
 * is executed at once, appended to undoList and counted in current, and any pending redo entries
 * are dropped. OnDel and OnDelUndo undo and replay only the commands tied to a set of element ids,
 * using positions in that same undoList. SaveSunHouse writes the history as text plus quotation
 * and animation JSON, builds a mesh from the frame outlines and exports the model in a coroutine,
 * while LoadSunHouse and ReLoadProductSerious rebuild the scene by replaying stored commands.
 * Awake registers this view with VirtualSunHouseHelper, and Init must run before any command, save
 * or load call because it binds the lists and prefabs those methods use.
 */
using UnityEngine;
using System;
using strange.extensions.mediation.impl;
using Assets.Scripts.Comm;
using Assets.Comm.Scripts;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.SceneManagement;
using System.Linq;
using BestHTTP;
using Newtonsoft.Json;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Awake stores this instance and its object in VirtualSunHouseHelper, and the methods below
    /// read the shared element maps, lists and paths from that helper and from SunHouseHelper.
    /// </summary>
    public class CCSHCenterView : View
    {
        /// <summary>
        /// Counts applied commands. Create, UpdateCC, Delete and Redo each raise it by one and Undo
        /// lowers it by one, so while all changes go through these methods it equals
        /// undoList.Count. Undo reads undoList[current - 1], so the two must stay in step. New
        /// commands also receive this value when they are constructed.
        /// </summary>
        public int Current { get { return current; } set { current = value; } }
        /// <summary>
        /// Commands in the order they were applied, oldest first. OnDel, OnDelUndo, GetCmdList and
        /// SaveCmdData treat positions in this list as command indices, so removing an entry from
        /// the middle would shift the indices those methods rely on.
        /// </summary>
        private ArrayList undoList;
        /// <summary>
        /// Commands taken back by Undo, newest last. Redo pops from the end, and every new command
        /// clears the list so that an undone step cannot be replayed on top of a newer edit.
        /// </summary>
        private ArrayList redoList;
        private int current;

        /// <summary>
        /// These info label prefabs are loaded from Resources in Init. Each one stays null if
        /// nothing exists at its path.
        /// </summary>
        private UnityEngine.Object _hInfoLabelPrefab;
        private UnityEngine.Object _vInfoLabelPrefab;
        private UnityEngine.Object _hUpInfoLabelPrefab;
        private UnityEngine.Object _hDownInfoLabelPrefab;
        private UnityEngine.Object _vRightInfoLabelPrefab;
        private UnityEngine.Object _vLeftInfoLabelPrefab;
        private UnityEngine.Object _archUpInfoLabelPrefab;

        /// <summary>
        /// GenerateLQW instantiates this prefab to carry its generated mesh. Only Init sets it, so
        /// saving before Init has run gives Instantiate nothing to clone and makes it fail.
        /// </summary>
        private UnityEngine.Object _lqwPrefab;

        /// <summary>
        /// Every command method below reads the fields directly, so replacing either list through
        /// these setters changes which list they work on.
        /// </summary>
        public ArrayList RedoList { get => redoList; set => redoList = value; }
        public ArrayList UndoList { get => undoList; set => undoList = value; }
        /// <summary>
        /// Init finds the scene-loading screen object by name, and Jump searches again if it is
        /// still null.
        /// </summary>
        private GameObject loadAsync;


        /// <summary>
        /// Registers this object as the root group and this view as the central view, turns on
        /// AutoAdsorptive, and empties both element maps so that entries from an earlier scene
        /// cannot be found in the new one.
        /// </summary>
        private void Awake()
        {
            Debug.Log("Center Awake Time:" + Time.realtimeSinceStartup);
            VirtualSunHouseHelper.RootGroup = this.gameObject;
            VirtualSunHouseHelper.AutoAdsorptive = true;
            VirtualSunHouseHelper.GALSARENObjectScript.Clear();
            VirtualSunHouseHelper.GALSARENReleationMap.Clear();
            VirtualSunHouseHelper.CCCenterView = this;
            
        }

        /// <summary>
        /// Only logs when the component was enabled, for comparison with the Awake and Init
        /// timestamps.
        /// </summary>
        private void OnEnable()
        {
            Debug.Log("Center Enable Time:" + Time.realtimeSinceStartup);
        }

        /// <summary>
        /// Prepares the view for editing and must run before DoCommandCtr, SaveSunHouse or
        /// LoadSunHouse. It binds undoList and redoList to the helper's lists, resets current to
        /// zero, loads the label and LQW prefabs, and starts the product series request. The
        /// request is asynchronous, so SunHouseHelper.ProductSerious has not been updated yet when
        /// Init returns.
        /// </summary>
        internal void Init()
        {
            Debug.Log("Center Init Time:" + Time.realtimeSinceStartup);

            //加载锁定资源的loading页面
            loadAsync = GameObject.Find("LoadMain");

            //获得当前命令存储命令
            undoList = VirtualSunHouseHelper.undoList;
            redoList = VirtualSunHouseHelper.redoList;
            // The counter restarts at zero whatever the helper's lists hold, so Undo only stays in
            // step if those lists are empty at this point.
            current = 0;

            //动态加载防止工程启动时Load过多资源
            _hInfoLabelPrefab = Resources.Load("Prefab/HInfo", typeof(GameObject));

            // Resources.Load returns null when no asset exists at the path, so a renamed prefab
            // only shows up later, at the place where the object is used.
            _vInfoLabelPrefab = Resources.Load("Prefab/VInfo", typeof(GameObject));

            _hUpInfoLabelPrefab = Resources.Load("Prefab/HUpInfo", typeof(GameObject));

            _hDownInfoLabelPrefab = Resources.Load("Prefab/HDownInfo", typeof(GameObject));

            _vRightInfoLabelPrefab = Resources.Load("Prefab/VRightInfo", typeof(GameObject));

            _vLeftInfoLabelPrefab = Resources.Load("Prefab/VLeftInfo", typeof(GameObject));

            _archUpInfoLabelPrefab = Resources.Load("Prefab/ArcHUpInfo", typeof(GameObject));

            _lqwPrefab = Resources.Load("Prefab/AnyFrame/AnyLQW", typeof(GameObject));
            
            // The BestHTTP callback runs when the response arrives. Only a successful response is
            // parsed. A JSON error is logged and leaves the previous ProductSerious value in
            // place, and a failed request is dropped without any log. Send() is what actually
            // issues the built request.
            SunHouseHelper.RequestProductSerious((req, res) =>
            {
                if (res.IsSuccess)
                {
                    try
                    {
                        SunHouseHelper.ProductSerious = JsonConvert.DeserializeObject<ProductSerious>(res.DataAsText);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex);
                    }
                }
            }).Send();
        }

        /// <summary>
        /// Sends a command request on according to its cmdType. Redo, Undo and Delete are checked
        /// first, the listed Update_ types become an UpdateCmd, and every other type except None
        /// falls through to Create. A new update type therefore has to be added to the long
        /// condition, or it will be handled as a creation. A null parameter or the type None does
        /// nothing.
        /// </summary>
        internal void DoCommandCtr(AnyBaseParameter _paramterObj)
        {
            if (_paramterObj == null)
            {
                return;
            }
            if (_paramterObj.cmdType == SHCommandType.Redo)
            {
                Redo();
            }
            else if (_paramterObj.cmdType == SHCommandType.Undo)
            {
                Undo();
            }
            else if (_paramterObj.cmdType == SHCommandType.Delete)
            {
                Delete();
            }
            else if (_paramterObj.cmdType == SHCommandType.Update_AnyBar ||
                _paramterObj.cmdType == SHCommandType.Update_AnyBarList ||
                _paramterObj.cmdType == SHCommandType.Update_AnyFrameBar ||
                _paramterObj.cmdType == SHCommandType.Update_AnyLeaf ||
                _paramterObj.cmdType == SHCommandType.Update_AnyFoldableLeaf ||
                _paramterObj.cmdType == SHCommandType.Update_AnyPosPoint ||
                _paramterObj.cmdType == SHCommandType.Update_AnyFrameValue ||
                _paramterObj.cmdType == SHCommandType.Update_AnyDoubleLeaf ||
                _paramterObj.cmdType == SHCommandType.Update_AnyGlass ||
                _paramterObj.cmdType == SHCommandType.Update_AnyGlassSashs)
            {
                UpdateCC(_paramterObj);
            }
            else if(_paramterObj.cmdType!= SHCommandType.None)
            {
                Create(_paramterObj);
            }
        }

        /// <summary>
        /// Applies an edit to an existing element as an UpdateCmd numbered with current. The
        /// command runs before it is recorded, so if Execute throws, undoList, current and redoList
        /// keep their earlier state. Labels are refreshed after the change, and the redo list is
        /// cleared so that older undone steps cannot be redone after this edit.
        /// </summary>
        private void UpdateCC(AnyBaseParameter paramterObj)
        {
            ICmd cmd = new UpdateCmd(current, paramterObj);
            if (cmd == null)
            {
                return;
            }
            cmd.Execute();
            undoList.Add(cmd);
            Debug.Log("总命令数为：" + undoList.Count);
            current++;
            //更新标签
            UpdateLabelInfo();

            //清空末尾的命令
            redoList.Clear();
        }
        
        /// <summary>
        /// Asks the SHDesignCanvas on the root group to rebuild every info label. The root group
        /// must carry that component, otherwise GetComponent returns null and the call throws.
        /// </summary>
        internal void UpdateLabelInfo()
        {
            VirtualSunHouseHelper.RootGroup.GetComponent<SHDesignCanvas>().UpdateAllAnyInfo();
        }


        /// <summary>
        /// Deletes the currently selected element. The selected object is mapped back to its
        /// element id. A negative id means no element matched, and then nothing is recorded. This
        /// view's own object is passed to DeleteCmd; LoadSunHouse supplies the same object after
        /// deserializing one.
        /// </summary>
        public void Delete()
        {
            
            int targetId = VirtualSunHouseHelper.GetIDByCCGameObject(VirtualSunHouseHelper.CurrentGameObject);
            if (targetId >= 0)
            {
                ICmd cmd = new DeleteCmd(current, targetId, gameObject);
                cmd.Execute();
                undoList.Add(cmd);
                Debug.Log("总命令数为：" + undoList.Count);
                current++;                
                redoList.Clear();
                //更新标签
                UpdateLabelInfo();
            }
        }

        /// <summary>
        /// Takes back every command tied to the elements in _boTreeList, then restores the updates
        /// of the related elements listed in _boTree. Create and update commands are undone from
        /// the highest index to the lowest, so later edits are reverted before the creation they
        /// modify; Delete commands are left alone. The related UpdateCmds are then executed again
        /// in ascending order, so the related elements return to their edited state while the
        /// listed elements stay removed. Every index must be a valid position in undoList, or the
        /// lookup throws.
        /// </summary>
        public void OnDel(List<int> _boTreeList,List<int> _boTree)
        {
            List<int> cmdList = GetCmdList(_boTreeList,true);

           List<int> cmdRelationList = GetCurrentReleationCmdList(_boTree, true);


            // Union drops indices found by both searches, so each command is undone once. Example:
            // cmdList [5, 3] and cmdRelationList [5, 4] give [5, 3, 4], sorted to [5, 4, 3].
            // Commands 5, 4 and 3 are undone in that order, and then 4 and 5 are executed again if
            // they are UpdateCmds.
            List<int> un = cmdList.Union(cmdRelationList).ToList().OrderByDescending(x => x).ToList();
           
            un.ForEach(x=>{
                ICmd cmd = undoList[x] as ICmd;
                // Command kinds are compared by the string from GetCmdType, so the names must
                // match exactly, including case.
                string nameType = cmd.GetCmdType();
                
                if (nameType.Equals("CreateCmd"))
                {                    
                        cmd.Undo();
                }
                else if (nameType.Equals("UpdateCmd"))
                {
                    
                    //更新命令
                        cmd.Undo();
                }
                
              
            });

            List<int> cmdRelationAscendingList = cmdRelationList.OrderBy(x => x).ToList();
            // Ascending order replays the related updates in the order they were first applied, so
            // each one sees the state its predecessor left.
            cmdRelationAscendingList.ForEach(x => {
                ICmd cmd = undoList[x] as ICmd;
                string nameType = cmd.GetCmdType();
                
                if (nameType.Equals("UpdateCmd"))
                {
                    
                    //更新命令
                        cmd.Execute();
                }

            });
        }



        /// <summary>
        /// Reverses OnDel for the same elements. First the related UpdateCmds are undone newest
        /// first, which removes the re-executions OnDel made. Then the combined indices are walked
        /// from lowest to highest, executing updates and recreating elements. Walking upward means
        /// a creation whose relation ids point at elements created by lower-index commands finds
        /// them already rebuilt.
        /// </summary>
        public void OnDelUndo(List<int> _boTreeList, List<int> _contionRelIDList)
        {

            // Without the descending flag this list comes back in ascending order, unlike in
            // OnDel; the union below is sorted again either way.
            List<int> cmdList = GetCmdList(_boTreeList);

            List<int> cmdRelationList = GetCurrentReleationCmdList(_contionRelIDList,true);

            List<int> un = cmdList.Union(cmdRelationList).ToList().OrderBy(x => x).ToList();

            //对父级更新
            List<int> cmdRelationDescendingList = cmdRelationList.OrderByDescending(x => x).ToList();
            cmdRelationDescendingList.ForEach(x => {
                ICmd cmd = undoList[x] as ICmd;
                string nameType = cmd.GetCmdType();
               
                if (nameType.Equals("UpdateCmd"))
                {

                    //更新命令
                    cmd.Undo();
                }

            });


            un.ForEach(x => {
                ICmd cmd = undoList[x] as ICmd;
                string nameType = cmd.GetCmdType();
                if (nameType.Equals("CreateCmd"))
                {
                    // GetBoTree and GetContionReleationID are called with the command index x as
                    // the element id, so this relies on an element's id being the index of the
                    // command that created it. A null result means the element has no relations.
                    List<int> relIDList = VirtualSunHouseHelper.GetContionReleationID(VirtualSunHouseHelper.GetBoTree(x), false);
                    // Rebuilt for every command, so that elements recreated earlier in this same
                    // loop count as present.
                    List<int> existIDList = VirtualSunHouseHelper.GALSARENReleationMap.Select(item => item.Key).ToList();
                    // An element with no relations is recreated only if it is not already in the
                    // map.
                    if (relIDList == null && !existIDList.Contains(x))
                    {
                        cmd.Execute();
                    }
                    // An element with relations is recreated only when every related id is present
                    // and the element itself is not. If any related element is still missing, the
                    // creation is skipped and the element stays removed. Example: relIDList [2, 7]
                    // with only 2 in the map skips it.
                    if (relIDList != null && relIDList.All(existIDList.Contains) && !existIDList.Contains(x))
                    {
                        cmd.Execute();
                    }
                }
                else if (nameType.Equals("UpdateCmd"))
                {
                    //更新命令
                    cmd.Execute();
                }


            });
        }

        /// <summary>
        /// Collects the undoList indices to act on for a set of element ids. Each id is first added
        /// as an index itself, which treats it as the position of the command that created the
        /// element. Then every later command whose target id is in the set is added. Duplicates are
        /// dropped, and the result is sorted ascending, or descending when asked. Example: ids [2,
        /// 2, 6] in a list of eight commands, where only commands 4 and 7 also target 2 and 6, give
        /// [2, 6, 4, 7], returned as [2, 4, 6, 7].
        /// </summary>
        private List<int> GetCmdList(List<int> idList, bool descending = false)
        {
            List<int> cmdList = new List<int>();
            idList.ForEach(x =>
            {              
                if (!cmdList.Contains(x))
                {
                    cmdList.Add(x);
                }
            });

            // The scan starts at the smallest id, so commands before it are never examined. An
            // empty id list makes Min throw.
            for (int i = idList.Min(); i < undoList.Count; i++)
            {
                // Commands whose target id is negative are never collected, whatever the id list
                // holds.
                ICmd cmd = undoList[i] as ICmd;

                //已删除的图元保持不变
                if (cmd.GetTargetID() >= 0 && idList.Contains(cmd.GetTargetID()) && !cmdList.Contains(i))
                {
                    cmdList.Add(i);
                }
            }

            if (descending)
            {
                cmdList = cmdList.OrderByDescending(x => x).ToList();
            }
            else
            {
                cmdList = cmdList.OrderBy(x => x).ToList();
            }

            return cmdList;
        }


        /// <summary>
        /// Finds every command, from the first one on, whose target id is in _conRelList. Unlike
        /// GetCmdList, it adds no id as an index and scans the whole list, so an empty input
        /// returns an empty list instead of throwing. Example: ids [4], with commands 1 and 6
        /// targeting 4, give [1, 6], or [6, 1] when descending.
        /// </summary>
        private List<int> GetCurrentReleationCmdList(List<int> _conRelList, bool descending = false)
        {
            List<int> cmdRelationList = new List<int>();
            // This is the argument list itself, not a copy, and it is only read.
            List<int> releaionList = _conRelList;
            for (int i = 0; i < undoList.Count; i++)
            {
                ICmd cmd = undoList[i] as ICmd;

                //已删除的图元保持不变
                if (cmd.GetTargetID() >= 0 && releaionList.Contains(cmd.GetTargetID()) && !cmdRelationList.Contains(i))
                {
                    cmdRelationList.Add(i);
                }
            }

            if (descending)
            {
                cmdRelationList = cmdRelationList.OrderByDescending(x => x).ToList();
            }
            else
            {
                cmdRelationList = cmdRelationList.OrderBy(x => x).ToList();
            }
            return cmdRelationList;
        }


        /// <summary>
        /// Records a new element as a CreateCmd numbered with current, executes it and clears redo.
        /// Unlike UpdateCC and Delete, it does not refresh labels, so a caller that needs updated
        /// labels must call UpdateLabelInfo itself.
        /// </summary>
        public void Create(AnyBaseParameter _paramterObj)
        {
            ICmd cmd = new CreateCmd(current, _paramterObj);
            if (cmd == null)
            {
                return;
            }
            cmd.Execute();
            undoList.Add(cmd);
            current++;
			//清空末尾的命令
            redoList.Clear();
        }

        /// <summary>
        /// Re-applies the most recently undone command. The last entry of redoList, which Undo
        /// appended, is executed and moved back to the end of undoList, and current is raised to
        /// match. Example: with five commands, two undos move the commands at indices 4 and 3 into
        /// redoList in that order and leave current at 3. Redo then takes back the one from index
        /// 3, appends it and makes current 4. With an empty redoList it only logs.
        /// </summary>
        public void Redo()
        {
            ICmd command = null;
            if (redoList.Count > 0)
            {
                int pro = current;
                current++;
                command = (ICmd)redoList[redoList.Count - 1];
                Debug.Log("上一步的下标:" + pro + ",当前下标：" + current);
                command.Execute();
                redoList.Remove(command);
                undoList.Add(command);
                UpdateLabelInfo();
            }
            else
            {
                Debug.Log("Redo 当前没有前置行为");
            }
        }

        /// <summary>
        /// Takes back the newest command. It reads undoList[current - 1], so current must equal
        /// undoList.Count. The command is added to redoList before its Undo runs, then removed from
        /// undoList, and the labels are refreshed. An empty undoList only logs. If current is
        /// already zero while the list is not empty, the index becomes -1 and the lookup throws.
        /// </summary>
        public void Undo()
        {
            ICmd command = null;
            if (undoList.Count > 0)
            {
                int pro = current;
                command = (ICmd)undoList[--current];
                Debug.Log("上一步的下标:" + pro + ",当前下标：" + current);
                redoList.Add(command);
                command.Undo();
                undoList.Remove(command);
                UpdateLabelInfo();
            }
            else
            {
                Debug.Log("Undo 当前没有前置行为");
            }
        }

        /// <summary>
        /// Coroutine that waits 0.2 seconds and then switches to the scene with build index
        /// currentLevel. If no LoadMain object can be found, it logs an error and loads the scene
        /// directly. Otherwise it enables that object's Canvas and leaves the loading to its
        /// LoadingScene component.
        /// </summary>
        private IEnumerator Jump(int currentLevel)
        {
            yield return new WaitForSeconds(0.2f);
            if (loadAsync == null)
            {
                loadAsync = GameObject.Find("LoadMain");
            }
            if (loadAsync == null)
            {
                //关卡加载进度界面未找到
                Debug.LogError("Not Find LoadMain");
                SceneManager.LoadScene(currentLevel);
            }
            else
            {
                Canvas can = loadAsync.GetComponent<Canvas>();
                can.enabled = true;
                LoadingScene loadingScene = loadAsync.GetComponent<LoadingScene>();
                loadingScene.LoaderScene(currentLevel);
            }         
        }

        /// <summary>
        /// Returns the whole text of a file, or the literal string "error" when the file does not
        /// exist. Callers get no other signal, so a file whose content is exactly that word cannot
        /// be told apart from a missing one. In LoadSunHouse that word splits into a single part
        /// and stops the load.
        /// </summary>
        private string LoadFile(string fullPath)
        {
            FileInfo fi = new FileInfo(fullPath);
            if (!fi.Exists)
            {
                //不存在则返回error
                return "error";
            }
            StreamReader streamReader = null;

            streamReader = File.OpenText(fullPath);
            string str = streamReader.ReadToEnd();
            streamReader.Close();
            streamReader.Dispose();
            return str;
        }

        /// <summary>
        /// Reads only the first line of path + "//" + name, because the loop breaks on its first
        /// pass. Returns "error" when the file is missing and null when it is empty.
        /// </summary>
        private string LoadFile(string path, string name)
        {
            FileInfo fi = new FileInfo(path + "//" + name);
            if (!fi.Exists)
            {
                return "error";
            }
            StreamReader streamReader = null;
            streamReader = File.OpenText(path + "//" + name);
            string allStr = null;
            while ((allStr = streamReader.ReadLine()) != null)
            {
                break;
            }
            streamReader.Close();
            streamReader.Dispose();

            return allStr;

        }

        /// <summary>
        /// Saves the current design. An empty ExportName is replaced by a new GUID so that every
        /// output file shares one base name; a null name is left as it is. The capture, LQW mesh,
        /// command file, quotation file and animation file are produced one after another in that
        /// order, and the model export follows in the Save coroutine. This method therefore returns
        /// before the export finishes, and OnCCSave signals completion.
        /// </summary>
        public void SaveSunHouse()
        {
            //关闭其他模式
            CCSHShowModeView pModeView = VirtualSunHouseHelper.CCShowModeView;
            CCSHCaptureView pCaptureView = VirtualSunHouseHelper.CCCaptureView;

            if (SunHouseHelper.ExportName == string.Empty)
            {
                SunHouseHelper.ExportName = Guid.NewGuid().ToString();
            }
            // The capture runs first, before GenerateLQW adds its mesh object under this view.
            pCaptureView.SaveCapture();

            //生成LQW
            GenerateLQW();

            //保存命令数据
            SaveCmdData();

            //保存报价数据
            SaveSunHouseQuatationData();

            //保存库体数据
            SaveSunHouseData();

            //创建协程保存模型文件
            StartCoroutine(Save());
        }

        /// <summary>
        /// Exports the model over several frames, waiting 0.1 seconds after each step so the
        /// display mode switch and the gathered objects can settle before DoExport runs. It then
        /// sets DesignCCResult to "success" and calls OnCCSave if anything is subscribed.
        /// WaitForSeconds uses scaled time, so a time scale of zero would stall the export.
        /// </summary>
        private IEnumerator Save()
        {

            CCSHShowModeView pModeView = VirtualSunHouseHelper.CCShowModeView;
            CCSHCaptureView pCaptureView = VirtualSunHouseHelper.CCCaptureView;

            ComExport comExport = VirtualSunHouseHelper.RootGroup.GetComponent<ComExport>();

            //协成延时等待
            yield return new WaitForSeconds(0.1f);

            //还原到默认显示
            pModeView.DoThreeMode();

            //等待所有模型资源入栈
            yield return new WaitForSeconds(0.1f);

            // Collects the scene objects for ComExport after the default display mode has been
            // restored.
            comExport.RefrenceGameObject();

            //等待所有模型资源入栈
            yield return new WaitForSeconds(0.1f);

            //进行导出
            var _path = comExport.DoExport(true);

            Debug.Log("Export Success");
            //告诉SunHouseHelper已经导出成功
            SunHouseHelper.DesignCCResult = "success";
            if (SunHouseHelper.OnCCSave != null)
            {
                SunHouseHelper.OnCCSave();
            }
        }

        /// <summary>
        /// Packs the four files named from ExportName in the export folder into ExportName.zip,
        /// deletes the loose copies, and then extracts the archive back into the same folder. The
        /// animation and quotation files are the ones SaveSunHouseData and
        /// SaveSunHouseQuatationData write, found through the same suffixes.
        /// </summary>
        private void ZipCCData()
        {
            //MCC文件（模型）zip文件
            string galsaren_path = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + "." + SunHouseHelper.CCModelFileSuffix;
            //sunheHouse.csanm
            string anim_path = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + "." + SunHouseHelper.CCAnimFileSuffix;
            //cc.csp
            string qua_path = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + "." + SunHouseHelper.CCQuaternionSuffix;
            //ctrlc.csptz
            string pic_path = SunHouseHelper.CCFileExportPath +  SunHouseHelper.ExportName + "." + SunHouseHelper.CCPictureSuffix;

            List<string> zipFiles = new List<string>();
            zipFiles.Add(galsaren_path);
            zipFiles.Add(anim_path);
            zipFiles.Add(qua_path);
            zipFiles.Add(pic_path);

            ZipUtility.Zip(zipFiles.ToArray(), SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + ".zip");
            //删除掉没有压缩的文件
            zipFiles.ForEach(item => {
                File.Delete(item);
            });

            //解压zip文件
            ZipUtility.UnzipFile(SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + ".zip", SunHouseHelper.CCFileExportPath);
        }

        /// <summary>
        /// Writes the command history to CCCmdExportPath + ExportName, with no extension, replacing
        /// any earlier file. Each command becomes one line: its GetCmdType name, then "---", then
        /// its SaveToString text. Lines are joined by newlines with no trailing newline.
        /// LoadSunHouse splits on exactly these separators, so no serialized command may contain
        /// either one. Example: two commands give "CreateCmd---A", a newline and "UpdateCmd---B".
        /// An empty history writes an empty file, which LoadSunHouse then rejects as a data error.
        /// </summary>
        private void SaveCmdData()
        {
            string path = SunHouseHelper.CCCmdExportPath+SunHouseHelper.ExportName;
            Debug.Log("SunHouse Save Cmd Path:" + path);
            string cmdAllString = string.Empty;
            for (int i = 0; i < undoList.Count; i++)
            {
                cmdAllString += ((undoList[i] as ICmd).GetCmdType() + "---" + (undoList[i] as ICmd).SaveToString());
                if (i < undoList.Count - 1)
                {
                    cmdAllString += "\n";
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(cmdAllString); //根据utf8编码字符转换为字节码存储，这句话的执行是为了可以存储汉字
            // FileMode.Create truncates an existing file, so a shorter history never leaves old
            // bytes behind.
            FileStream fs = new FileStream(path, FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }



        /// <summary>
        /// Writes the pricing data for the design as JSON to ExportName with the quotation suffix.
        /// Every AnyFrame in the relation map is walked, and its parts are added in a fixed order:
        /// glass, mullion bars, HQB, walls, glass leaves, screen leaves, sashes, double glass
        /// leaves and double screen leaves. Bars are priced by length from MaxLengthM and
        /// everything else by area, and each item carries its element Guid. Items of different
        /// frames follow the map's enumeration order.
        /// </summary>
        private void SaveSunHouseQuatationData()
        {
            string path =  SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + "."+SunHouseHelper.CCQuaternionSuffix;
            Debug.Log("SunHouseQuatationData  Save:" + path);
            QuotationSystemBaseData quatationData = new QuotationSystemBaseData();

            //处理玻璃类型
            foreach (KeyValuePair<int,GALSARENBase> item in VirtualSunHouseHelper.GALSARENReleationMap)
            {
                if(item.Value.TypeName == "AnyFrame")
                {
                    var anyFrame = item.Value as AnyFrame;
                    if (anyFrame != null)
                    {
                        var gList = anyFrame.GALSARENDrawList.Where(item2 => item2.TypeName == "AnyGlass").ToList();
                        gList.ForEach(item3 =>
                        {
                            var data = item3 as AnyGlass;
                            // Glass whose quotation type is plain Glass is not listed; only other
                            // glass types produce an item.
                            if (data != null && data.DrawQuationType != QuationType.Glass)
                            {
                                Quatation_Base dataItem = new Quatation_Base()
                                {
                                    Guid = data.Guid.ToString(),
                                    Type = data.DrawQuationType.ToString(),
                                    PriceType = PriceType.Area.ToString(),
                                    PriceCount = data.Area.ToString()
                                };
                                quatationData.Datas.Add(dataItem);
                            }

                        });

                        anyFrame.HVBarList.ForEach(item4 =>
                        {
                            // Every bar in HVBarList is listed, with no type filter.
                            var barItem = item4 as MullionBar;
                            Quatation_Base dataItem = new Quatation_Base() {
                                Guid = barItem.Guid.ToString(),
                                Type = QuationType.MullionBar.ToString(),
                                PriceType = PriceType.Length.ToString(),
                                PriceCount = barItem.MaxLengthM.ToString()
                            };
                            quatationData.Datas.Add(dataItem);
                        });

                        //增加窗型HQB处理
                        var hqbList = anyFrame.GALSARENDrawList.Where(item2 => item2.TypeName == "AnyHQB").ToList();
                        hqbList.ForEach(item2 =>
                        {
                            var data = item2 as AnyHQB;
                            if (data != null)
                            {
                                Quatation_Base dataItem = new Quatation_Base()
                                {
                                    Guid = data.Guid.ToString(),
                                    Type = QuationType.HQB.ToString(),
                                    PriceType = PriceType.Area.ToString(),
                                    PriceCount = data.Area.ToString()
                                };
                                quatationData.Datas.Add(dataItem);
                            }
                        });

                        var wallList = anyFrame.GALSARENDrawList.Where(item2 => item2.TypeName == "AnyWall").ToList();
                        wallList.ForEach(item2 =>
                        {
                            var data = item2 as AnyWall;
                            if (data != null)
                            {
                                Quatation_Base dataItem = new Quatation_Base()
                                {
                                    Guid = data.Guid.ToString(),
                                    Type = QuationType.Wall.ToString(),
                                    PriceType = PriceType.Area.ToString(),
                                    PriceCount = data.Area.ToString()
                                };
                                quatationData.Datas.Add(dataItem);
                            }
                        });

                        var glassLeafs = anyFrame.GALSARENDrawList.Where(item2 => item2.TypeName == "AnyGlassLeaf").ToList();
                        glassLeafs.ForEach(item2 =>
                        {
                            var data = item2 as AnyGlassLeaf;
                            if (data != null)
                            {
                                Quatation_Base dataItem = new Quatation_Base()
                                {
                                    Guid = data.Guid.ToString(),
                                    Type = data.DrawQuationType.ToString(),
                                    PriceType = PriceType.Area.ToString(),
                                    PriceCount = data.Area.ToString()
                                };
                                quatationData.Datas.Add(dataItem);
                            }
                        });

                        var screenLeaf = anyFrame.GALSARENDrawList.Where(item2 => item2.TypeName == "AnyScreenLeaf").ToList();
                        screenLeaf.ForEach(item2 =>
                        {
                            var data = item2 as AnyScreenLeaf;
                            if (data != null)
                            {
                                Quatation_Base dataItem = new Quatation_Base()
                                {
                                    Guid = data.Guid.ToString(),
                                    Type = data.DrawQuationType.ToString(),
                                    PriceType = PriceType.Area.ToString(),
                                    PriceCount = data.Area.ToString()
                                };
                                quatationData.Datas.Add(dataItem);
                            }
                        });

                        var glassSashs = anyFrame.GALSARENDrawList.Where(item2 => item2.TypeName == "AnyGlassSashs").ToList();
                        glassSashs.ForEach(item2 =>
                        {
                            var data = item2 as AnyGlassSashs;
                            if (data != null)
                            {
                                Quatation_Base dataItem = new Quatation_Base()
                                {
                                    Guid = data.Guid.ToString(),
                                    Type = data.DrawQuationType.ToString(),
                                    PriceType = PriceType.Area.ToString(),
                                    PriceCount = data.Area.ToString()
                                };
                                quatationData.Datas.Add(dataItem);
                            }
                        });

                        var dglassLeafs = anyFrame.GALSARENDrawList.Where(item2 => item2.TypeName == "AnyDoubleGlassLeaf").ToList();
                        dglassLeafs.ForEach(item2 =>
                        {
                            var data = item2 as AnyDoubleGlassLeaf;
                            if (data != null)
                            {
                                Quatation_Base dataItem = new Quatation_Base()
                                {
                                    Guid = data.Guid.ToString(),
                                    Type = data.DrawQuationType.ToString(),
                                    PriceType = PriceType.Area.ToString(),
                                    PriceCount = data.Area.ToString()
                                };
                                quatationData.Datas.Add(dataItem);
                            }
                        });

                        var dscreenLeaf = anyFrame.GALSARENDrawList.Where(item2 => item2.TypeName == "AnyDoubleScreenLeaf").ToList();
                        dscreenLeaf.ForEach(item2 =>
                        {
                            var data = item2 as AnyDoubleScreenLeaf;
                            if (data != null)
                            {
                                // Double screen leaves always use the DoubleScreenLeaf type
                                // instead of their own DrawQuationType, unlike the other leaf
                                // kinds.
                                Quatation_Base dataItem = new Quatation_Base()
                                {
                                    Guid = data.Guid.ToString(),
                                    Type = QuationType.DoubleScreenLeaf.ToString(),
                                    PriceType = PriceType.Area.ToString(),
                                    PriceCount = data.Area.ToString()
                                };
                                quatationData.Datas.Add(dataItem);
                            }
                        });
                    }

                }

            }     

            // Null properties are left out of the JSON, so fields not set on an item do not appear
            // at all.
            JsonSerializerSettings setting = new JsonSerializerSettings();
            //空值处理：忽略
            setting.NullValueHandling = NullValueHandling.Ignore;
            string jsonStr = JsonConvert.SerializeObject(quatationData, setting);

            byte[] bytes = Encoding.UTF8.GetBytes(jsonStr); 
            FileStream fs = new FileStream(path, FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }

        
        /// <summary>
        /// Writes the opening animation data as JSON to ExportName with the animation suffix. For
        /// each AnyFrame it records folding leaf groups, an end rotation for every glass leaf and
        /// screen leaf, a sideways offset for sliding sash leaves, and end rotations for both
        /// halves of double leaves. The rotations are Euler angle vectors: glass leaves turn 75 and
        /// screen and fixed leaves 90, with the sign and axis chosen by LeafOpenWay.
        /// </summary>
        private void SaveSunHouseData()
        {
            string path = SunHouseHelper.CCFileExportPath + SunHouseHelper.ExportName + "." + SunHouseHelper.CCAnimFileSuffix;
            Debug.Log("SunHouseData  Save:" + path);

            FBXData sunHouseData = new FBXData();
            //处理玻璃类型
            foreach (KeyValuePair<int, GALSARENBase> item in VirtualSunHouseHelper.GALSARENReleationMap)
            {
                if (item.Value.TypeName == "AnyFrame")
                {
                    var anyFrame = item.Value as AnyFrame;
                    if(anyFrame != null)
                    {
                        //保存折叠数据
                        var foldableList = anyFrame.GALSARENDrawList.Where(item1 => item1.TypeName == "AnyFoldableLeafGroup").ToList();
                        foldableList.ForEach(item1 =>
                        {
                            AnyFoldableLeafGroup data = item1 as AnyFoldableLeafGroup;
                            FoldableItem foldableItem = new FoldableItem();
                            foldableItem.ItemName = data.AttachObject.name;
                            foldableItem.LeafItems = new List<string>();
                            // Width and thickness are overwritten on every pass, so the group
                            // keeps the values of its last leaf. The open method and leaf counts
                            // come from the group and are the same on each pass. A group with no
                            // leaves keeps the FoldableItem defaults for these fields.
                            foreach (var leaf in data.Leafs)
                            {
                                foldableItem.LeafItems.Add(leaf.AttachObject.name);
                                foldableItem.LeafWidth = leaf.Width;
                                foldableItem.LeafThickness = leaf.Thickness;
                                foldableItem.LeafOpenMethod = data.OpenMethod;
                                foldableItem.LeftLeafsCount = data.LeftLeafsCount;
                                foldableItem.RightLeafsCount = data.RightLeafsCount;
                            }
                            sunHouseData.FoldableList.Add(foldableItem);
                        });
                        //保存平开双面的数据
                        var glassLeafList = anyFrame.GALSARENDrawList.Where(item1 => item1.TypeName == "AnyGlassLeaf").ToList();
                        glassLeafList.ForEach(item1 =>
                        {
                            Vector3 varEuler = Vector3.zero;
                            AnyGlassLeaf data = item1 as AnyGlassLeaf;
                            if (data != null)
                            {
                                // Left and right swings turn about Y, and up and down swings about
                                // X. A Down or Up suffix on a left or right way does not change
                                // the result. Example: InwardLeftDown gives (0, 75, 0) and
                                // OutwardLeftUp gives (0, -75, 0). Any other open way keeps (0, 0,
                                // 0), and an entry is still added for the leaf.
                                switch (data.LeafOpenWay)
                                {
                                    case LeafOpenWay.InwardLeft:
                                    case LeafOpenWay.InwardLeftDown:
                                        {
                                            varEuler = new Vector3(0, 75, 0);
                                        }
                                        break;
                                    case LeafOpenWay.InwardRight:
                                    case LeafOpenWay.InwardRightDown:
                                        {
                                            varEuler = new Vector3(0, -75, 0);
                                        }
                                        break;
                                    case LeafOpenWay.InwardDown:
                                        {
                                            varEuler = new Vector3(75, 0, 0);
                                        }
                                        break;
                                    case LeafOpenWay.InwardUp:
                                        {
                                            varEuler = new Vector3(-75, 0, 0);
                                        }
                                        break;
                                    case LeafOpenWay.OutwardLeft:
                                    case LeafOpenWay.OutwardLeftUp:
                                        {
                                            varEuler = new Vector3(0, -75, 0);
                                        }
                                        break;
                                    case LeafOpenWay.OutwardRight:
                                    case LeafOpenWay.OutwardRightUp:
                                        {
                                            varEuler = new Vector3(0, 75, 0);
                                        }
                                        break;
                                    case LeafOpenWay.OutwardUp:
                                        {
                                            varEuler = new Vector3(75, 0, 0);
                                        }
                                        break;
                                    case LeafOpenWay.OutwardDown:
                                        {
                                            varEuler = new Vector3(-75, 0, 0);
                                        }
                                        break;
                                }
                            }

                            // Added even when the element is not an AnyGlassLeaf, in which case
                            // the rotation stays zero.
                            sunHouseData.RotationList.Add(new RotationItem() { ItemName = item1.AttachObject.name, EndRotation = varEuler });
                        });

                        var screenLeafList = anyFrame.GALSARENDrawList.Where(item1 => item1.TypeName == "AnyScreenLeaf").ToList();
                        screenLeafList.ForEach(item1 =>
                        {
                            Vector3 varEuler = Vector3.zero;
                            AnyScreenLeaf data = item1 as AnyScreenLeaf;
                            if (data != null)
                            {
                                // Same mapping as for glass leaves, but with 90: InwardRight gives
                                // (0, -90, 0) and OutwardUp gives (90, 0, 0).
                                switch (data.LeafOpenWay)
                                {
                                    case LeafOpenWay.InwardLeft:
                                    case LeafOpenWay.InwardLeftDown:
                                        {
                                            varEuler = new Vector3(0, 90, 0);
                                        }
                                        break;
                                    case LeafOpenWay.InwardRight:
                                    case LeafOpenWay.InwardRightDown:
                                        {
                                            varEuler = new Vector3(0, -90, 0);
                                        }
                                        break;
                                    case LeafOpenWay.InwardDown:
                                        {
                                            varEuler = new Vector3(90, 0, 0);
                                        }
                                        break;
                                    case LeafOpenWay.InwardUp:
                                        {
                                            varEuler = new Vector3(-90, 0, 0);
                                        }
                                        break;
                                    case LeafOpenWay.OutwardLeft:
                                    case LeafOpenWay.OutwardLeftUp:
                                        {
                                            varEuler = new Vector3(0, -90, 0);
                                        }
                                        break;
                                    case LeafOpenWay.OutwardRight:
                                    case LeafOpenWay.OutwardRightUp:
                                        {
                                            varEuler = new Vector3(0, 90, 0);
                                        }
                                        break;
                                    case LeafOpenWay.OutwardUp:
                                        {
                                            varEuler = new Vector3(90, 0, 0);
                                        }
                                        break;
                                    case LeafOpenWay.OutwardDown:
                                        {
                                            varEuler = new Vector3(-90, 0, 0);
                                        }
                                        break;
                                }
                            }

                            sunHouseData.RotationList.Add(new RotationItem() { ItemName = item1.AttachObject.name, EndRotation = varEuler });
                        });

                        //保存推拉窗的数据
                        var glassList = anyFrame.GALSARENDrawList.Where(item1 => item1.TypeName == "AnyGlassSashs").ToList();
                        glassList.ForEach(item1 =>
                        {
                            Vector3 varEuler = Vector3.zero;
                            AnyGlassSashs data = item1 as AnyGlassSashs;
                            if (data != null)
                            {
                                // Counts the sash leaves marked as glass. With exactly four, every
                                // glass leaf that has an attached object gets a MoveItem. With any
                                // other count, two included, only the first glass leaf is moved.
                                // Example: a sash with four glass leaves produces four MoveItems,
                                // and one with two produces one. XOffset is narrowed to float.
                                int fixedCount = data.SashLeafList.Count(sashItem => sashItem.IsGlass);
                                if (fixedCount == 2)
                                {
                                    var glassLeaf = data.SashLeafList.Where(sashItem=> sashItem.IsGlass).FirstOrDefault();
                                    //推拉窗只动玻璃側(两扇)      
                                    if (glassLeaf != null)
                                    {
                                        sunHouseData.MoveList.Add(new MoveItem() { ItemName = glassLeaf.AttachObject.name, XOffset = (float)glassLeaf.XOffset });                                    
                                    }
                                }
                                else if(fixedCount == 4)
                                {
                                    // Leaves without an attached object are filtered out here; the
                                    // other two branches read the first glass leaf's object name
                                    // without that check.
                                    var lstLeafs = data.SashLeafList.Where(sashItem => sashItem.IsGlass && sashItem.AttachObject != null).ToList();
                                    if (lstLeafs != null)
                                    {
                                        foreach (var leaf in lstLeafs)
                                        {
                                            sunHouseData.MoveList.Add(new MoveItem() { ItemName = leaf.AttachObject.name, XOffset = (float)leaf.XOffset });
                                        }
                                    }
                                }
                                else
                                {
                                    var glassLeaf = data.SashLeafList.Where(sashItem => sashItem.IsGlass).FirstOrDefault();
                                    //推拉窗只动玻璃側(两扇)      
                                    if (glassLeaf != null)
                                    {
                                        sunHouseData.MoveList.Add(new MoveItem() { ItemName = glassLeaf.AttachObject.name, XOffset = (float)glassLeaf.XOffset });                                        
                                    }
                                }
                            }
                        });

                        var dglassLeafList = anyFrame.GALSARENDrawList.Where(item1 => item1.TypeName == "AnyDoubleGlassLeaf").ToList();
                        dglassLeafList.ForEach(item1 =>
                        {
                            AnyDoubleGlassLeaf data = item1 as AnyDoubleGlassLeaf;
                            if (data != null)
                            {
                                // Both halves go through SaveFixedLeaf, which skips a missing half
                                // or one without an attached object.
                                SaveFixedLeaf(sunHouseData, data.LeftLeaf);
                                SaveFixedLeaf(sunHouseData, data.RightLeaf);
                            }                            
                        });

                        var dscreenLeafList = anyFrame.GALSARENDrawList.Where(item1 => item1.TypeName == "AnyDoubleScreenLeaf").ToList();
                        dscreenLeafList.ForEach(item1 =>
                        {
                            AnyDoubleScreenLeaf data = item1 as AnyDoubleScreenLeaf;
                            if (data != null)
                            {
                                SaveFixedLeaf(sunHouseData, data.LeftLeaf);
                                SaveFixedLeaf(sunHouseData, data.RightLeaf);
                            }
                        });
                    }
                }                
            }

            // Null values are left out of the JSON; the text is encoded as UTF-8 and the file
            // replaced, as in the other save methods.
            JsonSerializerSettings setting = new JsonSerializerSettings();
            //空值处理：忽略
            setting.NullValueHandling = NullValueHandling.Ignore;
            string jsonStr = JsonConvert.SerializeObject(sunHouseData, setting);


            byte[] bytes = Encoding.UTF8.GetBytes(jsonStr); //根据utf8编码字符转换为字节码存储，这句话的执行是为了可以存储汉字

            FileStream fs = new FileStream(path, FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }

        /// <summary>
        /// 保存定固体数据的旋转角度
        /// </summary>
        /// <param name="sunHouseData"></param>
        /// <param name="_fixedLeaf"></param>
        void SaveFixedLeaf(FBXData sunHouseData, AnyFixedLeaf _fixedLeaf)
        {
            // A missing leaf or attached object adds no entry at all, unlike the single-leaf lists
            // in SaveSunHouseData, which always add one.
            if (_fixedLeaf == null)
            {
                return;
            }
            if (_fixedLeaf.AttachObject == null)
            {
                return;
            }
            Vector3 varEuler = Vector3.zero;
            // Only the four plain left and right ways are mapped, all as 90 turns about Y. Every
            // other open way, including the Up and Down variants, is recorded with zero rotation.
            // Example: OutwardLeft gives (0, -90, 0).
            switch (_fixedLeaf.LeafOpenWay)
            {
                case LeafOpenWay.InwardLeft:
                    {
                        varEuler = new Vector3(0, 90, 0);
                    }
                    break;
                case LeafOpenWay.InwardRight:
                    {
                        varEuler = new Vector3(0, -90, 0);
                    }
                    break;
                case LeafOpenWay.OutwardLeft:
                    {
                        varEuler = new Vector3(0, -90, 0);
                    }
                    break;
                case LeafOpenWay.OutwardRight:
                    {
                        varEuler = new Vector3(0, 90, 0);
                    }
                    break;
            }

            sunHouseData.RotationList.Add(new RotationItem() { ItemName = _fixedLeaf.AttachObject.name, EndRotation = varEuler });
        }

        /// <summary>
        /// Rebuilds the design from the command file saved under ExportName. The skybox is removed
        /// unless the config asks for it, the history and counter are reset, every child of this
        /// object is destroyed, and each stored command is deserialized, executed and appended in
        /// file order. Current therefore ends equal to the number of commands replayed. Unity's
        /// Destroy takes effect at the end of the frame, so the old children still exist while the
        /// commands replay.
        /// </summary>
        public void LoadSunHouse()
        {
            if (!VirtualSunHouseHelper.ParaConfig.LoadSkyBox)
            {
                RenderSettings.skybox = null;
            }

            undoList.Clear();
            redoList.Clear();
            current = 0;

            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }

            string path = SunHouseHelper.CCCmdExportPath + SunHouseHelper.ExportName;
            string str = LoadFile(path);
            // A missing file yields the word "error", which splits into one line with no separator
            // and stops the load below.
            string[] cmdArray = str.Split('\n');

            try
            {
                foreach (var cmdItem in cmdArray)
                {
                    // RemoveEmptyEntries drops an empty side, so "CreateCmd---" yields one part,
                    // and a payload that contains "---" yields more than two; both count as bad
                    // data.
                    string[] cmdStr = cmdItem.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
                    // The first bad line stops the load. Commands already replayed stay in the
                    // scene and in the history, and the labels are not refreshed. Lines with two
                    // parts but an unknown type name are skipped without a log.
                    if (cmdStr.Length != 2)
                    {
                        Debug.LogError("From Load Json, Data Error");
                        return;
                    }
                    if (cmdStr[0] == "CreateCmd")
                    {
                    
                        CreateCmd command = new CreateCmd();
                        CCJsonHelper.FromJson(cmdStr[1], out command);                        
                        command.Execute();
                        undoList.Add(command);
                        current++;
                        redoList.Clear();
                    }
                    else if (cmdStr[0] == "UpdateCmd")
                    {
                        UpdateCmd command = new UpdateCmd();
                        CCJsonHelper.FromJson(cmdStr[1], out command);

                        command.Execute();
                        undoList.Add(command);
                        current++;
                        redoList.Clear();
                    }
                    else if (cmdStr[0] == "DeleteCmd")
                    {
                        DeleteCmd command = new DeleteCmd();
                        CCJsonHelper.FromJson(cmdStr[1],out command);
                        // The root object is not part of the serialized text, so it is set after
                        // deserializing, just as Delete supplies it at construction.
                        command.gameObject = gameObject;
                        command.Execute();
                        undoList.Add(command);
                        UnityEngine.Debug.Log("总命令数为：" + undoList.Count);
                        current++;
                        redoList.Clear();
                    }
                }
                //更新标签
                UpdateLabelInfo();
            }
            catch (Exception ex)
            {
                // Exceptions from deserializing or executing a command are only logged; the
                // commands replayed before it remain.
                Debug.Log(ex.ToString());
            }

        }

        /// <summary>
        /// Rebuilds the scene from the in-memory history. Every recorded command is turned into its
        /// saved text, all shared state is cleared, and the commands are replayed from that text.
        /// The command type is reset to None first. With an empty history, the children are still
        /// destroyed, but the lists, maps and tree are left untouched.
        /// </summary>
        public void ReLoadProductSerious()
        {
            VirtualSunHouseHelper.CmdType = SHCommandType.None;
            if (VirtualSunHouseHelper.RootGroup == null)
            {
                // Falls back to the scene object named 3D when no root group is registered.
                VirtualSunHouseHelper.RootGroup = GameObject.Find("3D");
            }
            for (int i = VirtualSunHouseHelper.RootGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(VirtualSunHouseHelper.RootGroup.transform.GetChild(i).gameObject);
            }
            
            if (undoList.Count <= 0)
            {
                return;
            }
            // Starts as null. Appending to a null string in C# treats it as empty, and the early
            // return above ensures there is at least one command.
            string cmdAllString = null;
            for (int i = 0; i < undoList.Count; i++)
            {
                // Uses the same format SaveCmdData writes, so the replay below parses it the same
                // way LoadSunHouse does.
                cmdAllString += ((undoList[i] as ICmd).GetCmdType() + "---" + (undoList[i] as ICmd).SaveToString());
                if (i < undoList.Count - 1)
                {
                    cmdAllString += "\n";
                }
            }
            // The history is captured as text before these clears, because they empty the lists it
            // was built from. The element tree is replaced by a new BoTree whose root data is -1.
            VirtualSunHouseHelper.undoList.Clear();
            VirtualSunHouseHelper.redoList.Clear();
            VirtualSunHouseHelper.GALSARENReleationMap.Clear();
            VirtualSunHouseHelper.GALSARENObjectScript.Clear();
            // Reset through the helper's view reference, which Awake set to this instance, so the
            // replay loop below counts up from zero.
            VirtualSunHouseHelper.CCCenterView.Current = 0;
            VirtualSunHouseHelper.DrawTree = null;
            VirtualSunHouseHelper.DrawTree = new BoTree<int>();
            VirtualSunHouseHelper.DrawTree.Data = -1;
            string[] cmdArray = cmdAllString.Split('\n');
            
            try
            {
                foreach (var cmdItem in cmdArray)
                {
                    string[] cmdStr = cmdItem.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
                    // A malformed line stops the rebuild, leaving the scene only partly restored
                    // and the labels not refreshed.
                    if (cmdStr.Length != 2)
                    {
                        Debug.LogError("From Load Json, Data Error");
                        return;
                    }
                    if (cmdStr[0] == "CreateCmd")
                    {
                        CreateCmd command = new CreateCmd();
                        CCJsonHelper.FromJson(cmdStr[1], out command);
                        command.Execute();
                        undoList.Add(command);
                        current++;
                        redoList.Clear();
                    }
                    else if (cmdStr[0] == "UpdateCmd")
                    {
                        UpdateCmd command = new UpdateCmd();
                        CCJsonHelper.FromJson(cmdStr[1], out command);

                        command.Execute();
                        undoList.Add(command);
                        current++;
                        redoList.Clear();
                    }
                    else if (cmdStr[0] == "DeleteCmd")
                    {
                        DeleteCmd command = new DeleteCmd();
                        CCJsonHelper.FromJson(cmdStr[1], out command);
                        command.gameObject = gameObject;
                        command.Execute();
                        undoList.Add(command);
                        UnityEngine.Debug.Log("总命令数为：" + undoList.Count);
                        current++;
                        redoList.Clear();
                    }
                }
                //更新标签
                UpdateLabelInfo();
            }
            catch (Exception ex)
            {
                Debug.Log(ex.ToString());
            }

        }


        /// <summary>
        /// 生成LQW
        /// </summary>
        private void GenerateLQW()
        {
            // Builds a flat mesh over the frames' combined outline, with a hole for each glass
            // leaf. Each AnyGlassLeaf's PtOutList becomes a hole polygon. The outline points of
            // every AnyFrame are merged into tempList, which CCMathHelper.GetPtOutList turns into
            // the polygon to fill, and all points lie at z = 0. The polygon is triangulated, with
            // holes only when at least one glass leaf exists, and the result is placed in a new
            // object under this view made from _lqwPrefab.
            List<List<UnityEngine.Vector3>> holeGroupList = new List<List<UnityEngine.Vector3>>();
            foreach (KeyValuePair<int, GALSARENBase> item in VirtualSunHouseHelper.GALSARENReleationMap)
            {
                if (item.Value.TypeName == "AnyGlassLeaf")
                {
                    var _anyGlassLeaf = item.Value as AnyGlassLeaf;
                    
                    List<UnityEngine.Vector3> holeList = new List<UnityEngine.Vector3>();
                    _anyGlassLeaf.PtOutList.ForEach(item2 =>
                    {
                        holeList.Add(new UnityEngine.Vector3((float)item2.x, (float)item2.y, 0));
                    });
                    holeGroupList.Add(holeList);
                }                 
            }
            //获取当前的实体
            List<Assets.Scripts.Comm.Vector2d> tempList = new List<Assets.Scripts.Comm.Vector2d>();
            foreach (KeyValuePair<int, GALSARENBase> item in VirtualSunHouseHelper.GALSARENReleationMap)
            {
                if (item.Value.TypeName == "AnyFrame")
                {
                    var _anyHFrame = item.Value as AnyFrame;
                    
                    _anyHFrame.PtOutGroup.ForEach(item2 =>
                    {
                        tempList.Add((Assets.Scripts.Comm.Vector2d)item2);
                    });
                }
            }
            List<Vector2d> pList = CCMathHelper.GetPtOutList(tempList);

            List<UnityEngine.Vector3> polygonList = new List<UnityEngine.Vector3>();
            pList.ForEach(item2 =>
            {
                //转为UnityEngine.Vector3
                polygonList.Add(new UnityEngine.Vector3((float)item2.x, (float)item2.y, 0));
            });

            List<GraphTraverse<UnityEngine.Vector3>.Triangle> triStrip = holeGroupList.Count <= 0 ? graphUtils.GetAllTriangles(new List<List<UnityEngine.Vector3>>() { polygonList }) :  graphUtils.GetAllTriangles(new List<List<UnityEngine.Vector3>>() { polygonList }, holeGroupList);

            // Vertices are not shared: each triangle gets its own three. So 4 triangles give 12
            // vertices and the index array [0, 1, ..., 11].
            int verticesCount = triStrip.Count * 3;

            //开始设置LQW的数据
            Vector3d[] normals = new Vector3d[verticesCount];
            for (int i = 0; i < normals.Length; i++)
            {
                // Every normal points along -Z, matching the flat outline in the XY plane.
                normals[i] = new Vector3d(0, 0, -1);
            }
            //触发UV时行存储数据
            List<Vector3d> verticesList = new List<Vector3d>();

            triStrip.ForEach(tri => {
                verticesList.Add((Vector3d)tri.Q0.data);
                verticesList.Add((Vector3d)tri.Q1.data);
                verticesList.Add((Vector3d)tri.Q2.data);
            });

            Vector3d[] vertices = verticesList.ToArray();
            Vector2d[] uv = new Vector2d[verticesCount];
            int[] triangles = new int[verticesCount];
            for (int i = 0; i < verticesCount; i++)
            {
                triangles[i] = i;
                // The UVs are the vertices' own x and y, so texture coordinates follow the model's
                // units and are not scaled to 0..1.
                uv[i] = (Vector2d)verticesList[i];
            }

            Mesh mesh = new Mesh();
            // Double-precision vectors are converted to Unity's float vectors. Vertices must be
            // set before triangles, because Mesh checks triangle indices against the current
            // vertex count.
            mesh.vertices = CCMathHelper.TransVectorDToVectorArray(vertices);
            mesh.triangles = triangles;
            mesh.uv = CCMathHelper.TransVectorDToVectorArray(uv);
            mesh.normals = CCMathHelper.TransVectorDToVectorArray(normals);

            GameObject go = (GameObject)Instantiate(_lqwPrefab);
            // GetHashCode of a new GUID is a signed int, so the name can contain a minus sign, as
            // in LQW-12345.
            go.name = "LQW" + Guid.NewGuid().GetHashCode().ToString();
            go.transform.SetParent(this.transform);
            MeshFilter mf = go.GetComponent<MeshFilter>();
            mf.mesh = mesh;
        }

        /// <summary>
        /// Returns the number of outline points of the last AnyFrame met while walking the relation
        /// map, or -1 when the map holds no frame. With several frames, only the last one visited
        /// counts.
        /// </summary>
        public int GetCurrentFrameCount()
        {
            int _targetCount = -1;
            foreach (KeyValuePair<int, GALSARENBase> item in VirtualSunHouseHelper.GALSARENReleationMap)
            {

                if (item.Value.TypeName == "AnyFrame")
                {
                    var _anyHFrame = item.Value as AnyFrame;
                    if (_anyHFrame != null)
                        _targetCount = _anyHFrame.PtOutGroup.Count;
                }
            }

            return _targetCount;
        }
    }
}
