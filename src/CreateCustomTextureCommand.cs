/*
 * Creates a scene object for the injected CustomTextureEvent's bean: the GameObject name is a
 * fixed prefix plus the bean's Name, its CustomTextureView builds from the bean, and it is
 * dispatched as a CustomTexture AddObject2RootEvent.
 */
using Assets.Scripts.App.Core;
using SunHouse;
using SunHouse.Bean;
using SunHouse.Event;
using UnityEngine;

class CreateCustomTextureCommand : BaseCommand
{
    [Inject]
    public CustomTextureEvent CustomTextureEvent;

    public CreateCustomTextureCommand()
    {
    }

    public override void Execute()
    {
        base.Execute();
        GameObject car = new GameObject("自定义图片" + CustomTextureEvent.CustomTextureBean.Name);
        CustomTextureView view = car.AddComponent<CustomTextureView>();
        view.CustomTextureBean = CustomTextureEvent.CustomTextureBean;
        view.UpdateModel();
        dispatcher.Dispatch(new AddObject2RootEvent(AddObject2RootEvent.Type.CustomTexture, car));
    }
}
