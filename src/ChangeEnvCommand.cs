/*
 * Builds an environment object from an injected EnvironmentEvent: a new GameObject gets an
 * EnvironmentView holding the event's EnvironmentBean and is refreshed with UpdateEnv. It is then
 * handed on by dispatching an Add2HouseRoot EnvironmentEvent that carries it.
 */
using Assets.Scripts.App.Core;
using SunHouse;
using SunHouse.Bean;
using UnityEngine;

public class ChangeEnvCommand : BaseCommand
{
    private EnvironmentEvent evt;

    public ChangeEnvCommand()
    {
    }

    [Inject]
    public EnvironmentEvent Evt
    {
        get { return evt; }
        set { evt = value; }
    }

    public override void Execute()
    {
        base.Execute();
        GameObject envGo = new GameObject("地板");
        EnvironmentView environmentView = envGo.AddComponent<EnvironmentView>();
        environmentView.EnvironmentBean = evt.EnvironmentBean;
        environmentView.UpdateEnv();
        dispatcher.Dispatch(new EnvironmentEvent(EnvironmentEvent.Type.Add2HouseRoot, envGo));
    }
}
