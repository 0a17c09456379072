/*
 * Builds the current sun house from its canvas data at the event's height and dispatches
 * CreateSunHouse with it. If there is no current house it only logs and stops.
 */
using Assets.Scripts.App.Core;
using SunHouse.Event;
using System;
using UnityEngine;

public class InitSunHouseCommand : BaseCommand
{

    [Inject]
    public SunHouseEvent SunHouseEvent;
    public override void Execute()
    {
        base.Execute();
        SunHouse.Bean.SunHouseBean sunHouseBean = SunHouse.Bean.SunHouseBean.Cur();

        if (sunHouseBean == null)
        {
            Debug.Log("sunHouseBean = null");
            return;
        }

        sunHouseBean.InitDataFromCanvasBean(SunHouseEvent.Height);
        dispatcher.Dispatch(new CreateSunHouseEvent(CreateSunHouseEvent.Type.CreateSunHouse, sunHouseBean));


    }




}
