/*
 * Shows network latency and the app version, and clears PlayerPrefs when C is pressed. Start sends
 * the first ping. OnGUI writes the status text and, once a ping is done, stores its time, discards
 * it and sends the next after one second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PingDelayTime : MonoBehaviour
{

        Ping ping;
        float delayTime;
        public Text LeftText;
        public Text CenterText;
        public string IP = "112.80.248.74";

        void Start()
        {
                SendPing();
                 CenterText.text = "版本号: " + Application.version;
        }

        void OnGUI()
        {
                // delayTime is the last finished ping time and reads 0 until one completes.
                string netText = "延迟: " + delayTime.ToString() + "ms";
                // Only NotReachable replaces the latency text.
                switch (Application.internetReachability)
                {
                        case NetworkReachability.NotReachable:
                                netText = "当前无网络连接";
                                break;
                        case NetworkReachability.ReachableViaCarrierDataNetwork:
                                break;
                        case NetworkReachability.ReachableViaLocalAreaNetwork:
                                break;
                }
                LeftText.text = netText;
                // Setting ping to null stops repeated OnGUI calls from scheduling more than one
                // follow-up ping.
                if (ping != null && ping.isDone)
                {
                        delayTime = ping.time;
                        ping.DestroyPing();
                        ping = null;
                        Invoke("SendPing", 1.0f);
                }
        }

        void SendPing()
        {
                ping = new Ping(IP);
        }

        void Update()
        {
                // Pressing C while an input field is focused types the letter instead of wiping
                // saved preferences.
                if (Input.GetKeyDown(KeyCode.C) && !IsTypingInInputField())
                {
                        PlayerPrefs.DeleteAll(); ;
                }
        }

        private bool IsTypingInInputField()
        {
                EventSystem es = EventSystem.current;
                return es != null && es.currentSelectedGameObject != null && es.currentSelectedGameObject.GetComponent<InputField>() != null;
        }
}
