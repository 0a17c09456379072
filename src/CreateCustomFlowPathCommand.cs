/*
 * Turns the CustomFlowPathBean of an injected CreateCustomFlowPathEvent into a scene object: a
 * GameObject named by the bean's GetName gets a CustomFlowPathView that builds its model from the
 * bean, and is then dispatched as a CustomFlowPath AddObject2RootEvent.
 */
using Assets.Scripts.App.Core;
using SunHouse;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

public class CreateCustomFlowPathCommand : BaseCommand
{
    [Inject]
    public CreateCustomFlowPathEvent CreateCustomFlowPathEvent;

    public CreateCustomFlowPathCommand()
    {
    }

    public override void Execute()
    {
        base.Execute();
        CustomFlowPathBean bean = CreateCustomFlowPathEvent.CustomFlowPathBean;

        GameObject go = new GameObject(bean.GetName());
        CustomFlowPathView customFlowPathView = go.AddComponent<CustomFlowPathView>();
        customFlowPathView.CustomFlowPathBean = bean;
        customFlowPathView.UpdateModel();
        dispatcher.Dispatch(new AddObject2RootEvent(AddObject2RootEvent.Type.CustomFlowPath, go));
    }
}
