/*
 * Switches full screen by hiding or showing the FairyGUI root. Entering full screen also registers
 * a helper GameObject with MouseResponseManager; its second callback shows the UI again, calls
 * OnExit if set and destroys the helper.
 */
using Assets.Scripts.App.Core;
using FairyGUI;
using UnityEngine;

class FullSceenCommand : BaseCommand
{

    [Inject]
    public FullSceenEvent FullSceenEvent;

    public override void Execute()
    {
        base.Execute();
        var full = FullSceenEvent.Full;

        GRoot.inst.visible = !full;

        if (full)
        {

            RegisterExit();
        }
    }

    private void RegisterExit()
    {
        var onExit = FullSceenEvent.OnExit;
        var doubleObj = new GameObject("双击检测");
        MouseResponseManager.Register(doubleObj, () =>
        {


        }, () =>
        {
            GRoot.inst.visible = true;
            if (onExit != null)
            {
                onExit();
            }
            GameObject.DestroyObject(doubleObj);
        });
    }
}
