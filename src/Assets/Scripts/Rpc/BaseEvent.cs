/*
 * Base for queued events; type names the event kind for dispatch.
 */
using UnityEngine;

namespace Assets.Scripts.Rpc
{
    public class BaseEvent
    {
        public string type;
    }
}
