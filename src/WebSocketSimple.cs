/*
 * Gives a Unity on-screen panel for a WebSocket held by WebData, where the user edits the address,
 * opens the socket, then sends the stored message or closes it. Start must run first, since the
 * other methods read the WebData it creates. Update logs queued messages as JSON.
 */
using Assets.Scripts.Comm;
using UnityEngine;

public class WebSocketSimple : MonoBehaviour
{
    private string _address;

    private string _msgToSend;
    private string _text;
    private Vector2 _scrollPos;

    private WebData _wabData;

    // Use this for initialization
    void Start()
    {
        _wabData = new WebData();
        _address = _wabData.Address;
        _msgToSend = _wabData.MsgToSend;
        _text = _wabData.Text;
    }

    void Update()
    {
        // Takes at most one queued message per frame, so a burst of five is logged over five
        // frames.
        if (_wabData.MsgQueue.Count > 0)
        {
            DataInfo parameter = _wabData.MsgQueue.Dequeue();
            string ss = JsonUtility.ToJson(parameter);
            Debug.Log(ss);
        }
    }

    void OnDestroy()
    {
        if (_wabData.WebSocket != null)
        {
            _wabData.WebSocket.Close();
        }
    }

    void OnGUI()
    {
        _address = GUILayout.TextField(_address);

        // The null check comes first, so once a socket exists the Open button is neither drawn nor
        // clickable.
        if (_wabData.WebSocket == null && GUILayout.Button("Open Web Socket"))
        {
            // The edited address is copied into WebData before OpenWebSocket runs.
            _wabData.Address = _address;
            _wabData.OpenWebSocket();
            _text += "Opening Web Socket...\n";
        }
        

        if (_wabData.WebSocket != null && _wabData.WebSocket.IsOpen)
        {
            if (GUILayout.Button("Send", GUILayout.MaxWidth(70)))
            {
                _text += "Sending message...\n";

                _wabData.WebSocket.Send(_msgToSend);
            }

            if (GUILayout.Button("Close"))
            {
                // Code 1000 is the standard WebSocket normal-closure status.
                _wabData.WebSocket.Close(1000, "Bye!");
            }
            
        }

    }
}
