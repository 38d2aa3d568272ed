// Stand-in for Unify's NotificationCenter: a posted name is sent as a message, with its Notification, to the live observers of that name.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component aSender, string aName, Hashtable aData = null)
        {
            sender = aSender;
            name = aName;
            data = aData;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            observers[name] = list = new List<Component>();
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component aSender, string aName, Hashtable aData = null)
    {
        List<Component> list;
        if (!observers.TryGetValue(aName, out list))
        {
            return;
        }
        list.RemoveAll(o => o == null);
        Notification note = new Notification(aSender, aName, aData);
        foreach (Component observer in list.ToArray())
        {
            observer.gameObject.SendMessage(aName, note, SendMessageOptions.DontRequireReceiver);
        }
    }
}
