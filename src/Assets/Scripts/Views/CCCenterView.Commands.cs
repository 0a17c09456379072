/*
 * Turns toolbar parameters into numbered create, update and delete commands, runs each one and
 * records it. The history lives in undoList and redoList, shared with VirtualCCHelper, and current
 * counts the applied commands. Undo and Redo move single commands between the two lists. OnDel and
 * OnDelUndo undo and replay the commands tied to a removed object and its dependents. SaveCC
 * writes the design files and registers the drawing, and Load rebuilds the scene by replaying a
 * saved command file. Init must run first, since it binds the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// 命令中心：工具栏发来的参数在这里包成 CreateCmd_*/UpdateCmd_*/DeleteCommand 执行并入栈，负责撤销、重做、
    /// 删除、保存与加载。undoList 的下标就是命令的 id（创建命令用它登记图元），所以只从末尾出入栈。
    /// </summary>
    public partial class CCCenterView
    {
        /// <summary>
        /// 截图摄像机所在的物体
        /// </summary>
        public GameObject CaptureCameraObject;
        public GameObject GUIMenu;
        public GameObject GUI;
        /// <summary>
        /// 型材材质，截图时按 LoadGenTex 暂时去掉底图
        /// </summary>
        public Material barMaterial;

        /// <summary>
        /// 提示消息，由 CCCenterMediator 转成 MS_Message
        /// </summary>
        public Signal<string> SignalMessage = new Signal<string>();

        /// <summary>
        /// Taken from CaptureCameraObject in Init; stays null when that object is not set.
        /// </summary>
        private Camera captureCamera;
        /// <summary>
        /// Found by name in Init; null when no object called LoadMain exists.
        /// </summary>
        private GameObject loadAsync;
        /// <summary>
        /// The same ArrayList instance as VirtualCCHelper.undoList once Init has run. Each entry is
        /// an ICCCmd whose index equals the id it was built with.
        /// </summary>
        private ArrayList undoList;
        private ArrayList redoList;
        /// <summary>
        /// Number of applied commands. It tracks undoList.Count and is passed as the id of the next
        /// command.
        /// </summary>
        private int current;

        /// <summary>
        /// Registers this object as the design root before the view registers with the context, so
        /// the mediator's Init and every command find it.
        /// </summary>
        protected override void Awake()
        {
            VirtualCCHelper.RootGroup = this.gameObject;
            base.Awake();
        }

        /// <summary>
        /// A design chosen before the scene opened (MapMgr sets JsonFileName) is replayed once every
        /// Awake has run.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            // An empty JsonFileName means a new design, so nothing is loaded.
            if (!string.IsNullOrEmpty(VirtualCCHelper.JsonFileName))
            {
                Load();
            }
        }

        /// <summary>
        /// 共用 VirtualCCHelper 的命令栈（清空一边即清空两边）
        /// </summary>
        internal void Init()
        {
            //加载锁定资源的loading页面
            loadAsync = GameObject.Find("LoadMain");
            if (CaptureCameraObject != null)
            {
                captureCamera = CaptureCameraObject.GetComponent<Camera>();
            }

            //获得当前命令存储命令
            undoList = VirtualCCHelper.undoList;
            redoList = VirtualCCHelper.redoList;
            // Starts at the count of commands already in the shared list, so new ids continue
            // after them.
            current = undoList.Count;
        }

        /// <summary>
        /// A null parameter or CommandType.None does nothing; Update_* types become UpdateCmd_*, the
        /// other types CreateCmd_*.
        /// </summary>
        internal void DoCommandCtr(BaseParameter _paramterObj)
        {
            if (_paramterObj == null || _paramterObj.type == CommandType.None)
            {
                return;
            }
            // Undo, Redo and Delete map to methods here rather than to command numbers.
            if (_paramterObj.type == CommandType.Undo)
            {
                Undo();
            }
            else if (_paramterObj.type == CommandType.Redo)
            {
                Redo();
            }
            else if (_paramterObj.type == CommandType.Delete)
            {
                Delete();
            }
            else
            {
                // current is the index the command will take in undoList, which is why it serves
                // as the id. A type that GetCmdID does not know gives −1, and NewCmd then returns
                // null.
                ICCCmd cmd = NewCmd(GetCmdID(_paramterObj.type), current, _paramterObj);
                if (cmd == null)
                {
                    Debug.Log("未支持的命令类型：" + _paramterObj.type);
                    return;
                }
                Push(cmd);
            }
        }

        /// <summary>
        /// The command runs before it is recorded, and a new action ends the redo branch.
        /// </summary>
        private void Push(ICCCmd cmd)
        {
            // If Execute throws, nothing is recorded and current is unchanged.
            cmd.Execute();
            undoList.Add(cmd);
            // Kept in step with undoList.Count so the next command's id is its index.
            current++;
            //清空末尾的命令
            redoList.Clear();
            //更新标签
            UpdateBar();
        }

        /// <summary>
        /// 重新计算所有窗框的梃料尺寸标注
        /// </summary>
        internal void UpdateBar()
        {
            // Requires RootGroup to carry a DesignCanvas component; Awake sets RootGroup to this
            // object.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().UpdateBarInfoLabel();
        }

        /// <summary>
        /// 删除当前选中的图元及依附于它的图元；选中物体没有 id 时什么也不做。
        /// </summary>
        public void Delete()
        {
            int targetId = VirtualCCHelper.GetIDByCCGameObject(VirtualCCHelper.GetCurrentTouch());
            if (targetId >= 0)
            {
                // The DeleteCommand is pushed like any other, so it can be undone and its id is
                // its index.
                Push(new DeleteCommand(current, targetId, gameObject));
            }
        }

        /// <summary>
        /// DeleteCommand 执行：撤去删除对象及其下级的全部创建/修改命令（从新到旧），再按历史顺序重放关联父级的修改命令，
        /// 使父级在没有这些子图元的情况下重建。
        /// </summary>
        internal void OnDel(List<int> _boTreeList, List<int> _boTree)
        {
            // Commands that created or changed the deleted objects, newest first.
            List<int> cmdList = GetCmdList(_boTreeList, true);
            // Commands touching the related parent objects, newest first.
            List<int> cmdRelationList = GetCurrentReleationCmdList(_boTree, true);

            // Union keeps each command once, newest first.
            cmdList.Union(cmdRelationList).OrderByDescending(x => x).ToList().ForEach(x =>
            {
                ICCCmd cmd = undoList[x] as ICCCmd;
                // Delete commands (800) fall outside both ranges, so earlier deletions in the
                // history are not undone here.
                if (IsCreate(cmd) || IsUpdate(cmd))
                {
                    // Going newest first undoes each command against the state it left behind. For
                    // example, cmdList {3, 7} and a relation list {5, 7} are undone in the order
                    // 7, 5, 3.
                    cmd.Undo();
                }
            });

            // Only the parents' updates are replayed, oldest first, rebuilding them without the
            // removed children; creates stay undone.
            cmdRelationList.OrderBy(x => x).ToList().ForEach(x =>
            {
                ICCCmd cmd = undoList[x] as ICCCmd;
                if (IsUpdate(cmd))
                {
                    cmd.Execute();
                }
            });
        }

        /// <summary>
        /// OnDel 的逆过程：关联修改从新到旧撤去，再按历史顺序重放；创建命令只在其对象不在、且它依附的对象都已存在时重放。
        /// </summary>
        internal void OnDelUndo(List<int> _boTreeList, List<int> _contionRelIDList)
        {
            List<int> cmdList = GetCmdList(_boTreeList);
            // Ordered newest first, matching the undo loop below.
            List<int> cmdRelationList = GetCurrentReleationCmdList(_contionRelIDList, true);

            cmdRelationList.OrderByDescending(x => x).ToList().ForEach(x =>
            {
                ICCCmd cmd = undoList[x] as ICCCmd;
                if (IsUpdate(cmd))
                {
                    cmd.Undo();
                }
            });

            // Oldest first, so each create runs before the updates that target its object.
            cmdList.Union(cmdRelationList).OrderBy(x => x).ToList().ForEach(x =>
            {
                ICCCmd cmd = undoList[x] as ICCCmd;
                if (IsCreate(cmd))
                {
                    List<int> relIDList = VirtualCCHelper.GetContionReleationID(VirtualCCHelper.GetBoTree(x), false);
                    // Ids that currently have an element in ReleationMap.
                    List<int> existIDList = VirtualCCHelper.ReleationMap.Select(item => item.Key).ToList();
                    // Skips a create whose object already exists, which avoids a duplicate, and
                    // one whose related objects are not all back yet. A null relation list counts
                    // as having no dependencies.
                    if (!existIDList.Contains(x) && (relIDList == null || relIDList.All(existIDList.Contains)))
                    {
                        cmd.Execute();
                    }
                }
                else if (IsUpdate(cmd))
                {
                    cmd.Execute();
                }
            });
        }

        /// <summary>
        /// The ids themselves are command indices (a create's id is its index); the commands after
        /// the first of them that target one of the ids are added.
        /// </summary>
        private List<int> GetCmdList(List<int> idList, bool descending = false)
        {
            // Distinct drops repeated ids; the start ids stay in the list even if no command
            // targets them.
            List<int> cmdList = idList.Distinct().ToList();
            // The scan starts at the smallest id; an empty list starts at undoList.Count and adds
            // nothing. For example, ids {3, 7} with undoList.Count 10 scan 3..9 and add each index
            // whose target is 3 or 7.
            for (int i = idList.Count > 0 ? idList.Min() : undoList.Count; i < undoList.Count; i++)
            {
                ICCCmd cmd = undoList[i] as ICCCmd;
                // Negative targets are skipped, as are indices already in the list.
                if (cmd.GetTargetID() >= 0 && idList.Contains(cmd.GetTargetID()) && !cmdList.Contains(i))
                {
                    cmdList.Add(i);
                }
            }
            return descending ? cmdList.OrderByDescending(x => x).ToList() : cmdList.OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Indices of every command in the history whose target is in _conRelList.
        /// </summary>
        private List<int> GetCurrentReleationCmdList(List<int> _conRelList, bool descending = false)
        {
            List<int> cmdRelationList = new List<int>();
            // A null list yields an empty result.
            for (int i = 0; _conRelList != null && i < undoList.Count; i++)
            {
                ICCCmd cmd = undoList[i] as ICCCmd;
                if (cmd.GetTargetID() >= 0 && _conRelList.Contains(cmd.GetTargetID()))
                {
                    cmdRelationList.Add(i);
                }
            }
            // Without descending, the list is already in ascending index order.
            return descending ? cmdRelationList.OrderByDescending(x => x).ToList() : cmdRelationList;
        }

        /// <summary>
        /// 创建命令编号 100 起，修改命令 500 起，删除命令 800
        /// </summary>
        private static bool IsCreate(ICCCmd cmd)
        {
            // 100–499 is a create, e.g. 114 for Create_SecurityFrame.
            return cmd.GetCmdID() >= 100 && cmd.GetCmdID() < 500;
        }

        private static bool IsUpdate(ICCCmd cmd)
        {
            // 500–799 is an update; 800, used for DeleteCommand, is neither.
            return cmd.GetCmdID() >= 500 && cmd.GetCmdID() < 800;
        }

        public void Undo()
        {
            // The check uses undoList.Count while the index comes from current, so the two must
            // agree.
            if (undoList.Count > 0)
            {
                // Pre-decrement: with current 5, the command at index 4, the newest, is taken.
                ICCCmd command = (ICCCmd)undoList[--current];
                // It goes on the redo stack first, so Redo later takes it back from the end.
                redoList.Add(command);
                command.Undo();
                // Removing it keeps undoList ending at current.
                undoList.Remove(command);
                UpdateBar();
            }
            else
            {
                Debug.Log("Undo 当前没有前置行为");
            }
        }

        public void Redo()
        {
            if (redoList.Count > 0)
            {
                // current rises first, so it equals the count again once the command is back in
                // undoList.
                current++;
                // The last entry is the command undone most recently. Because both lists work
                // last-in, first-out, it returns to the index it had, which still matches its id.
                ICCCmd command = (ICCCmd)redoList[redoList.Count - 1];
                command.Execute();
                redoList.Remove(command);
                undoList.Add(command);
                UpdateBar();
            }
            else
            {
                Debug.Log("Redo 当前没有前置行为");
            }
        }

        /// <summary>
        /// 保存图纸：命令文件、截图、尺寸（WHData）和订单用的窗型数据（CCData）。未命名的图纸以保存时间命名。
        /// </summary>
        public void SaveCC()
        {
            // The 14-digit yyyyMMddHHmmss timestamp becomes the file name and stays in
            // JsonFileName, so later saves overwrite the same files.
            if (string.IsNullOrEmpty(VirtualCCHelper.JsonFileName))
            {
                VirtualCCHelper.JsonFileName = DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            string path = GetDesignFolder();
            // Creates the project subfolder if needed; does nothing when it already exists.
            Directory.CreateDirectory(path);
            // Every writer gets the folder with its trailing separator and appends the file name
            // directly.
            SavePhotograph(path, VirtualCCHelper.JsonFileName);
            SavePhotographWidthHeight(path, VirtualCCHelper.JsonFileName);
            SaveCCData(path, VirtualCCHelper.JsonFileName);
            // Registration comes after the writes, so a failure in any of them throws before the
            // drawing is listed and before the success message.
            RegisterDrawing(VirtualCCHelper.JsonFileName);
            SignalMessage.Dispatch("保存成功");
        }

        /// <summary>
        /// 新图纸登记到添加它的主界面页（VirtualCCHelper.type：1 项目，2 图库）当前项目或图库的图纸列表并存盘，主界面的图纸页从中列出；已登记的同名图纸不再添加。
        /// </summary>
        private void RegisterDrawing(string _fileName)
        {
            // type 1 is the project page; any other value uses the current gallery category.
            bool inProject = VirtualCCHelper.type == 1;
            List<GALSARENMapInfo> list = inProject ? VirtualCCHelper.currentProjectCategory.productList
                : VirtualCCHelper.currentProductCategory != null ? VirtualCCHelper.currentProductCategory.productList : null;
            // A missing gallery category or an already listed name leaves both the list and the
            // files untouched.
            if (list == null || list.Exists(m => m.MapName == _fileName))
                return;
            list.Add(new GALSARENMapInfo()
            {
                MapName = _fileName,
                MapID = GALSARENMapInfo.NextMapID(list),
                isProject = inProject,
                dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss")
            });
            // Only the edited list is written back.
            if (inProject)
                VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
            else
                VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
        }

        /// <summary>
        /// 订单数据：每个窗框一项，typeName 为窗型名，jsonData 为窗框本身（订单页从中取 ProductID）。
        /// </summary>
        private void SaveCCData(string _path, string _fileName)
        {
            // When SaveToLocalDB is false, no CCData file is written.
            if (VirtualCCHelper.SaveToLocalDB == false)
                return;
            List<JsonFrameStruct> frameList = new List<JsonFrameStruct>();
            foreach (KeyValuePair<int, CCBase> kv in VirtualCCHelper.ReleationMap)
            {
                // Only Frame, FrameA and FrameTF entries are written. A Frame reports its own
                // FrameType; the other two use fixed types.
                if (kv.Value is Frame)
                    frameList.Add(new JsonFrameStruct((kv.Value as Frame).FrameType.ToString(), JsonUtility.ToJson(kv.Value)));
                else if (kv.Value is FrameA)
                    frameList.Add(new JsonFrameStruct(FrameType.ArcFrame.ToString(), JsonUtility.ToJson(kv.Value)));
                else if (kv.Value is FrameTF)
                    frameList.Add(new JsonFrameStruct(FrameType.TriangleFrame.ToString(), JsonUtility.ToJson(kv.Value)));
            }
            // The join-bar list is written empty.
            string data = JsonUtility.ToJson(new JsonMobileCCData(frameList, new List<JsonJoinBar>()));
            // The file name is the drawing name plus "CCData", with no extension.
            File.WriteAllText(_path + _fileName + "CCData", data);
        }

        /// <summary>
        /// Clears the design, then replays the command file SavePhotograph wrote, line by line as
        /// "&lt;cmdID&gt;---&lt;json&gt;". Loading stops at the first malformed line.
        /// </summary>
        public void Load()
        {
            // Reads from the folder SaveCC writes to, so the page type must match the one used
            // when saving.
            string str = LoadFile(GetDesignFolder() + VirtualCCHelper.JsonFileName);
            if (str == "error")
            {
                SignalMessage.Dispatch("图纸文件不存在");
                return;
            }

            // Resets the pending command type before the scene is rebuilt.
            VirtualCCHelper.CmdType = CommandType.None;
            // Every child element object is destroyed; Unity completes Destroy at the end of the
            // frame.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            // These are the lists shared with VirtualCCHelper, so the helper's history is cleared
            // too.
            undoList.Clear();
            redoList.Clear();
            VirtualCCHelper.ReleationMap.Clear();
            VirtualCCHelper.ObjectScript.Clear();
            // A fresh element tree whose root Data is −1.
            VirtualCCHelper.DrawTree = new BoTree<int>() { Data = -1 };
            // Reset so the first replayed command gets id 0.
            current = 0;

            try
            {
                foreach (string cmdItem in str.Split('\n'))
                {
                    // "101---{...}" splits into "101" and the JSON. An empty line, such as one
                    // after a trailing newline, gives no parts and stops the load.
                    string[] cmdStr = cmdItem.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
                    int cmdID;
                    // 800 rebuilds a DeleteCommand with target −1; any other number goes to NewCmd
                    // with a null parameter. Each command gets current as its id, which is its
                    // index in undoList.
                    ICCCmd command = cmdStr.Length == 2 && int.TryParse(cmdStr[0], out cmdID) ? (cmdID == 800 ? new DeleteCommand(current, -1, gameObject) : NewCmd(cmdID, current, null)) : null;
                    if (command == null)
                    {
                        Debug.LogError("From Load Json, Data Error");
                        break;
                    }
                    // The saved JSON fields overwrite those set by the constructor.
                    JsonUtility.FromJsonOverwrite(cmdStr[1], command);
                    // A DeleteCommand's object is not in its saved payload and is reattached here.
                    if (command is DeleteCommand)
                        (command as DeleteCommand).gameObject = gameObject;
                    // Each command runs before the next line is parsed, so later commands see the
                    // elements that earlier ones created.
                    command.Execute();
                    undoList.Add(command);
                    current++;
                }
                //更新标签
                UpdateBar();
            }
            catch (Exception ex)
            {
                // A thrown exception ends the replay. Commands already run stay applied and
                // recorded, and UpdateBar is not called.
                Debug.Log(ex.ToString());
            }
        }

        /// <summary>
        /// 图纸所在目录（项目页添加的为项目子目录，图库页添加的为根目录，导入从根目录读），以分隔符结尾
        /// </summary>
        private string GetDesignFolder()
        {
            string path = VirtualCCHelper.JsonFolderPath + "/";
            // Drawings from the project page (type 1) live in the project's subdirectory; others
            // sit directly in JsonFolderPath.
            if (VirtualCCHelper.type == 1)
            {
                path = path + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/";
            }
            return path;
        }

        private string LoadFile(string fullPath)
        {
            // A missing file gives the "error" marker that Load checks for.
            if (!File.Exists(fullPath))
            {
                //不存在则返回error
                return "error";
            }
            return File.ReadAllText(fullPath);
        }

        /// <summary>
        /// 工具栏命令类型对应的命令编号，-1 为不支持
        /// </summary>
        private static int GetCmdID(CommandType type)
        {
            // Horizontal and vertical bars share 101 and CreateCmd_Bar, as glass and screen leaves
            // share 104 and sashes share 108; only the parameter object differs.
            switch (type)
            {
                case CommandType.Create_Frame: return 100;
                case CommandType.Create_HBar:
                case CommandType.Create_VBar: return 101;
                case CommandType.Create_Glass: return 102;
                case CommandType.Create_FlyScreen: return 103;
                case CommandType.Create_GlassLeaf:
                case CommandType.Create_ScreenLeaf: return 104;
                case CommandType.Create_DoubleGlassLeaf: return 106;
                case CommandType.Create_DoubleScreenLeaf: return 107;
                case CommandType.Create_GlassSashs:
                case CommandType.Create_ScreenSashs: return 108;
                case CommandType.Create_FoldLeaf: return 109;
                case CommandType.Create_LeafInLeaf: return 110;
                case CommandType.Create_JoinBar: return 111;
                case CommandType.Create_CornerBar: return 112;
                case CommandType.Create_Wall: return 113;
                case CommandType.Create_SecurityFrame: return 114;
                case CommandType.Update_Frame: return 500;
                case CommandType.Update_Bar: return 501;
                case CommandType.Update_GlassLeaf: return 502;
                case CommandType.Update_DoubleLeaf: return 503;
                case CommandType.Update_Sash: return 504;
                case CommandType.Update_FoldLeaf: return 505;
                case CommandType.Update_FrameBEW: return 510;
                case CommandType.Update_FrameTR: return 511;
                case CommandType.Update_FrameSA: return 512;
                case CommandType.Update_FrameCA: return 513;
                case CommandType.Update_FrameCAS: return 514;
                case CommandType.Update_GlassLeafInLeaf: return 515;
                case CommandType.Update_JoinBar: return 516;
                case CommandType.Update_CornerBarGroup: return 517;
                case CommandType.Update_FrameA: return 518;
                case CommandType.Update_FrameUC: return 519;
                case CommandType.Update_Glass: return 520;
                case CommandType.Update_FrameTF: return 521;
                case CommandType.Update_Offset: return 522;
                case CommandType.Update_Wall: return 523;
                case CommandType.Update_SecurityFrame: return 524;
                default: return -1;
            }
        }

        /// <summary>
        /// 按命令编号建命令（加载时参数为 null，随后由命令文件的 json 覆盖）
        /// </summary>
        private static ICCCmd NewCmd(int cmdID, int id, BaseParameter p)
        {
            // Must cover every number GetCmdID returns and every number in saved files except 800,
            // which Load builds itself. An unknown number returns null, which stops loading.
            switch (cmdID)
            {
                case 100: return new CreateCmd_Frame(id, p);
                case 101: return new CreateCmd_Bar(id, p);
                case 102: return new CreateCmd_Glass(id, p);
                case 103: return new CreateCmd_FlyScreen(id, p);
                case 104: return new CreateCmd_GlassLeaf(id, p);
                case 106: return new CreateCmd_DoubleGlassLeaf(id, p);
                case 107: return new CreateCmd_DoubleScreenLeaf(id, p);
                case 108: return new CreateCmd_Sashs(id, p);
                case 109: return new CreateCmd_FoldLeaf(id, p);
                case 110: return new CreateCmd_LeafInLeaf(id, p);
                case 111: return new CreateCmd_JoinBar(id, p);
                case 112: return new CreateCmd_CornerBar(id, p);
                case 113: return new CreateCmd_Wall(id, p);
                case 114: return new CreateCmd_SecurityFrame(id, p);
                case 500: return new UpdateCmd_Frame(id, p);
                case 501: return new UpdateCmd_Bar(id, p);
                case 502: return new UpdateCmd_GlassLeaf(id, p);
                case 503: return new UpdateCmd_DoubleLeaf(id, p);
                case 504: return new UpdateCmd_Sash(id, p);
                case 505: return new UpdateCmd_FoldLeaf(id, p);
                case 510: return new UpdateCmd_FrameBEW(id, p);
                case 511: return new UpdateCmd_FrameTR(id, p);
                case 512: return new UpdateCmd_FrameSA(id, p);
                case 513: return new UpdateCmd_FrameCA(id, p);
                case 514: return new UpdateCmd_FrameCAS(id, p);
                case 515: return new UpdateCmd_LeafInLeaf(id, p);
                case 516: return new UpdateCmd_JoinBar(id, p);
                case 517: return new UpdateCmd_CornerBarGroup(id, p);
                case 518: return new UpdateCmd_FrameA(id, p);
                case 519: return new UpdateCmd_FrameUC(id, p);
                case 520: return new UpdateCmd_Glass(id, p);
                case 521: return new UpdateCmd_FrameTF(id, p);
                case 522: return new UpdateCmd_Offset(id, p);
                case 523: return new UpdateCmd_Wall(id, p);
                case 524: return new UpdateCmd_SecurityFrame(id, p);
                default: return null;
            }
        }

    }
}
