/*
 * One message for NotificationCenter: the sending component, the name that selects observers and
 * the receiving method, and data that is null when omitted.
 */
using UnityEngine;

/// <summary>
/// NotificationCenter 发送的消息：发送者、名称和附带的数据
/// </summary>
public class Notification
{
    public Component sender;
    public string name;
    public object data;

    public Notification(Component aSender, string aName)
    {
        sender = aSender;
        name = aName;
        data = null;
    }

    public Notification(Component aSender, string aName, object aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }
}
