// Stand-in for the Android Native plug-in's singleton base and event plumbing, written for this
// project: one lasting object per service, and events that answer on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T current;

    // Made on first use (or again after it was destroyed), kept across scene loads.
    public static T instance
    {
        get
        {
            if ((UnityEngine.Object)current == null)
            {
                GameObject holder = new GameObject(typeof(T).Name);
                current = holder.AddComponent<T>();
                UnityEngine.Object.DontDestroyOnLoad(holder);
            }
            return current;
        }
    }
}

public class CEvent
{
    public string name;
    public object data;

    public CEvent(string name, object data)
    {
        this.name = name;
        this.data = data;
    }
}

// Listeners by event name and a queue of posted events. Pump (called from the owner's Update) sends
// only events posted in an earlier frame, so an answer never arrives inside the call that asked.
public class NativeEventQueue
{
    private struct Pending
    {
        public string name;
        public object data;
        public int frame;
    }

    private readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();
    private readonly List<Pending> queue = new List<Pending>();

    public void Add(string name, Delegate handler)
    {
        List<Delegate> list;
        if (!listeners.TryGetValue(name, out list))
        {
            list = new List<Delegate>();
            listeners[name] = list;
        }
        list.Add(handler);
    }

    public void Remove(string name, Delegate handler)
    {
        List<Delegate> list;
        if (listeners.TryGetValue(name, out list))
        {
            list.Remove(handler);
        }
    }

    public void Post(string name, object data)
    {
        queue.Add(new Pending { name = name, data = data, frame = Time.frameCount });
    }

    public void Pump()
    {
        int i = 0;
        while (i < queue.Count)
        {
            Pending e = queue[i];
            if (e.frame >= Time.frameCount)
            {
                i++;
                continue;
            }
            queue.RemoveAt(i);
            List<Delegate> list;
            if (!listeners.TryGetValue(e.name, out list))
            {
                continue;
            }
            // A copy: handlers may remove themselves (or add others) while being called.
            foreach (Delegate handler in list.ToArray())
            {
                Action<CEvent> withEvent = handler as Action<CEvent>;
                if (withEvent != null)
                {
                    withEvent(new CEvent(e.name, e.data));
                }
                else
                {
                    ((Action)handler)();
                }
            }
        }
    }
}
