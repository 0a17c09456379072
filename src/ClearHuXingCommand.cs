/*
 * A command whose Execute only calls the base Execute and adds no steps.
 */
using Assets.Scripts.App.Core;
using UnityEngine;


public class ClearHuXingCommand : BaseCommand
{
    public override void Execute()
    {
        base.Execute();
    }

}
