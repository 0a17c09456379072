/*
 * Wires the uniform bevel-edge bar view into the command pipeline. On registration it initialises
 * the view and forwards each of its click parameters to the shared command signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCOpeEleUniformBevelEdgeBarMediator : Mediator
    {
        [CCInject]
        public CCOpeEleUniformBevelEdgeBarView ccOpeEleUniformBevelEdgeBarView { get; set; }

        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleUniformBevelEdgeBarView.Init();

            ccOpeEleUniformBevelEdgeBarView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// The view dispatches GALSARENSingleDrawParameter, and this handler takes the base type.
        /// The same parameter object is passed on unchanged.
        /// </summary>
        void DoClick(AnyBaseParameter glassParameter)
        {
            ms_Create.Dispatch(glassParameter);
        }

    }
}
