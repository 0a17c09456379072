/*
 * Base command whose Execute and Undo do nothing and whose queries return neutral defaults: empty
 * type and save strings, target ID -1 and a null base object. Subclasses override the members they
 * need.
 */
using Assets.Scripts.Comm;
using UnityEngine;



public class Cmd : ICmd
{
    public Cmd()
    {

    }

    public string TypeName { get; set; }

    public virtual void Execute()
    { 
    }

    public virtual void Undo()
    {
     
    }

    public virtual string GetCmdType()
    {
        return string.Empty;
    }

    public virtual int GetTargetID()
    {
        return -1;
    }

    public virtual string SaveToString()
    {
        return string.Empty;
    }

    public virtual GALSARENBase GetCCBase()
    {
        return null;
    }
}
