/*
 * Command that marks the design result as successful in the shared SunHouseHelper state, then
 * invokes the OnCCSave callback if one is registered.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Assets.Scripts.Interface;
using strange.extensions.context.api;

using Assets.Comm.Scripts;

namespace Assets.Scripts.Controllers
{
    public class CCSHReturnToHouseCommand : Command
    {
        [CCInject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [CCInject]
        public IWindowService windowService { get; set; }

        public override void Execute()
        {
            Debug.Log("CCSH CCSHReturnToHouseCommand");
            SunHouseHelper.DesignCCResult = "success";


            // The null check lets the command run when no listener has subscribed to OnCCSave.
            if (SunHouseHelper.OnCCSave != null)
            {
                SunHouseHelper.OnCCSave();
            }
        }
    }
}
