/*
 * Creates a GameObject named SunHouseOp with a SunHouseOPView component attached, after the base
 * command has executed.
 */
using strange.extensions.command.impl;
using SunHouse.Bean;
using SunHouse.View;
using UnityEngine;
using SunHouse.Event;

public class CreateSunHouseOpCommand : BaseCommand
{
    public override void Execute()
    {
        base.Execute();
        var op = new GameObject("SunHouseOp");
        SunHouseOPView view = op.AddComponent<SunHouseOPView>();
        
    }
}
