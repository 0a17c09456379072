/*
 * Deletes a drawn element together with the elements related to it, and can undo that. Execute
 * finds the top-level DrawTree node whose Data equals targetID, gathers its related IDs and its
 * condition-linked IDs, and passes both lists to the CCSHCenterView on gameObject. Undo hands the
 * same stored lists back, so Execute must run before Undo. The lists are not marked JsonProperty.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 删除命令
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
class DeleteCmd : Cmd
{
    [JsonProperty]
    public int id;
    [JsonProperty]
    public int targetID;
    /// <summary>
    /// 删除的ID
    /// </summary>
    List<int> delIDList;
    /// <summary>
    /// 删除时有关联条件的决策数组
    /// </summary>
    List<int> contionRelIDList;
    /// <summary>
    /// BaseObject
    /// </summary>
    [JsonIgnore]
    public GameObject gameObject;

    public DeleteCmd()
    {
        this.TypeName = this.GetType().Name;
    }

    /// <summary>
    /// Unlike the parameterless constructor, this one leaves TypeName unset.
    /// </summary>
    public DeleteCmd(int _id, int _targetID, GameObject _gameObject)
    {
        this.id = _id;
        this.targetID = _targetID;
        this.gameObject = _gameObject;
    }

    public override void Execute()
    {
        // Only the tree's direct children are searched. If none matches, target is null and is
        // still passed to both helpers.
        BoTree<int> target = VirtualSunHouseHelper.DrawTree.Nodes.FirstOrDefault(x => x.Data == targetID);
        delIDList = VirtualSunHouseHelper.GetAllReleationID(target, true);
        //为了确保是先创建自己
        contionRelIDList = VirtualSunHouseHelper.GetContionReleationID(target, true);
        gameObject.GetComponent<CCSHCenterView>().OnDel(delIDList, contionRelIDList);
    }

    public override void Undo()
    {
        gameObject.GetComponent<CCSHCenterView>().OnDelUndo(delIDList, contionRelIDList);
    }

    public override string SaveToString()
    {
        return JsonUtility.ToJson(this);
    }

    public override string GetCmdType()
    {
		return this.GetType().Name;
    }

    public override int GetTargetID()
    {
        return -1;
    }

    public override GALSARENBase GetCCBase()
    {
        return null;
    }
}
