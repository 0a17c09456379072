using Assets.Scripts.Comm;
using System;

/// <summary>
/// the interface for cmd
/// </summary>
internal interface ICmd
{

    /// <summary>
    /// excute the cmd
    /// </summary>
    void Execute();

    /// <summary>
    /// undo the cmd
    /// </summary>
    void Undo();

    /// <summary>
    /// Get the type name of the cmd
    /// </summary>
    /// <returns></returns>
    string GetCmdType();

    /// <summary>
    /// get the aiming ObjectID where cmd works for
    /// </summary>
    /// <returns></returns>
    int GetTargetID();


    /// <summary>
    /// convert cmd of string format
    /// </summary>
    /// <returns></returns>
    string SaveToString();


    /// <summary>
    /// get Object where cmd works for
    /// </summary>
    /// <returns></returns>
    GALSARENBase GetCCBase();
}
