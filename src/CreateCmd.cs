/*
 * Undoable creation command serialized with Newtonsoft's opt-in mode, so only id and paramter go
 * into the JSON, and TypeName records the concrete class name. Execute and Undo forward the stored
 * id to the SHDesignCanvas on VirtualSunHouseHelper.RootGroup, so that component must be present.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
internal class CreateCmd : Cmd
{
    [JsonProperty]
    public int id;
    [JsonProperty]
    public AnyBaseParameter paramter;

    /// <summary>
    /// The parameterless constructor lets the JSON deserializer create the object.
    /// </summary>
    public CreateCmd()
    {
        TypeName = this.GetType().Name;
    }

    public CreateCmd(int _id, AnyBaseParameter paramterObj)
    {
        TypeName = this.GetType().Name;
        id = _id;
        paramter = paramterObj;
    }

    public override void Execute()
    {
        VirtualSunHouseHelper.RootGroup.GetComponent<SHDesignCanvas>().OnAdd(paramter, id);
    }

    public override void Undo()
    {
        VirtualSunHouseHelper.RootGroup.GetComponent<SHDesignCanvas>().OnUndo(id);
    }

    public override string SaveToString()
    {
        return CCJsonHelper.ToJson(this);
    }

    public override string GetCmdType()
    {
        return this.GetType().Name;
    }

    public override int GetTargetID()
    {
        // Returns -1 and a null base object, so this command names no existing target.
        return -1;
    }

    public override GALSARENBase GetCCBase()
    {
        return null;
    }
}
