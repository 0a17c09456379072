/*
 * Switches the sky by passing the name of the injected SkyEvent's SkyBean to the static
 * SkyFactory.ChangeSky; nothing is created or dispatched.
 */
using Assets.Scripts.App.Core;
using SunHouse;
using SunHouse.Bean;
using UnityEngine;

class ChangeSkyCommand : BaseCommand
{
    private SkyEvent evt;

    public ChangeSkyCommand()
    {
    }

    [Inject]
    public SkyEvent Evt
    {
        get { return evt; }
        set { evt = value; }
    }

    public override void Execute()
    {
        base.Execute();
        SkyFactory.ChangeSky(evt.SkyBean.name);
    }
}
