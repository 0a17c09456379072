/*
 * A queued event carrying one text payload, tagged "FrameEvent" for dispatch.
 */
using UnityEngine;

namespace Assets.Scripts.Rpc
{
    class FrameEvent : BaseEvent
    {
        public FrameEvent(string data)
        {
            this.data = data;
            this.type = "FrameEvent";
        }

        public string data;
    }
}
