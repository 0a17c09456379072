using UnityEngine;

namespace SunHouse.Event
{
    public class RemoveWallEvent:MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
