/*
 * Maps each notification name to a list of observer components. AddObserver adds a component to a
 * name's list once, and PostNotification calls SendMessage on each observer's game object, with
 * the name as the method and the Notification as the argument. DefaultCenter lazily creates one
 * shared instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按名称的消息中心：AddObserver 登记组件，PostNotification 对登记了该名称的每个组件
/// 调用同名方法（SendMessage），参数是 Notification。已销毁的组件在发送时移除。
/// </summary>
public class NotificationCenter
{
    /// <summary>
    /// Created on the first DefaultCenter call and kept from then on.
    /// </summary>
    private static NotificationCenter defaultCenter;

    private readonly Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter()
    {
        if (defaultCenter == null)
        {
            defaultCenter = new NotificationCenter();
        }
        return defaultCenter;
    }

    /// <summary>
    /// 同一个组件对同一个名称只登记一次
    /// </summary>
    public void AddObserver(Component observer, string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("Null name specified for notification in AddObserver.");
            return;
        }
        List<Component> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            observers = new List<Component>();
            notifications[name] = observers;
        }
        if (!observers.Contains(observer))
        {
            observers.Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public void PostNotification(Component sender, string name, object data)
    {
        PostNotification(new Notification(sender, name, data));
    }

    public void PostNotification(Notification notification)
    {
        if (string.IsNullOrEmpty(notification.name))
        {
            Debug.Log("Null name sent to PostNotification.");
            return;
        }
        List<Component> observers;
        if (!notifications.TryGetValue(notification.name, out observers))
        {
            return;
        }
        // 复制一份：接收方法里可能增删观察者
        foreach (Component observer in observers.ToArray())
        {
            // Unity's equality makes a destroyed component compare equal to null, so dead
            // observers are pruned here before gameObject is touched.
            if (observer == null)
            {
                observers.Remove(observer);
            }
            else
            {
                // DontRequireReceiver skips objects without a matching method instead of logging
                // an error.
                observer.gameObject.SendMessage(notification.name, notification, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
