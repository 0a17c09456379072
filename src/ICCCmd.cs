using Assets.Scripts.Interface;
using System.Linq;

internal interface ICCCmd
{
    void Execute();

    void Undo();

    /// <summary>
    /// Command identity, separate from the element it targets, which comes from GetTargetID.
    /// </summary>
    int GetCmdID();

    /// <summary>
    /// Identifies the element the command acts on; Execute and Undo are expected to touch that
    /// element.
    /// </summary>
    int GetTargetID();

    /// <summary>
    /// convert cmd of string format
    /// </summary>
    /// <returns></returns>
    string SaveToString();

    /// <summary>
    /// get cc element  from  cmd
    /// </summary>
    /// <returns></returns>
    CCBase GetCCBase();
}
