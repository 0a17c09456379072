/*
 * Command whose Execute only writes a log message; the injected context view property is not read
 * by the shown code.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Assets.Scripts.Interface;
using strange.extensions.context.api;



namespace Assets.Scripts.Controllers
{
    public class CCSHInitCommand : Command
    {
        [CCInject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
            Debug.Log("CCSH InitCommand");

        }

        private void Init()
        {
        
        }
    }
}
