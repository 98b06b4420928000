/**
 * Stand-in for the Messenger script, the string-keyed message bus that joins the screens.
 * Broadcast calls every listener added under that name; a message that no listener takes is printed.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg);

public static class Messenger {
    internal static Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler) {
        Add(eventType, handler);
    }

    public static void Broadcast(string eventType) {
        Callback callback = Listener(eventType) as Callback;
        if (callback != null) {
            callback();
        }
    }

    internal static void Add(string eventType, Delegate handler) {
        listeners[eventType] = Delegate.Combine(listeners.GetValueOrDefault(eventType), handler);
    }

    /** The listeners under that name; where there are none, the message is printed. */
    internal static Delegate Listener(string eventType, params object[] args) {
        Delegate listener = listeners.GetValueOrDefault(eventType);
        if (listener == null) {
            Console.WriteLine(("message " + eventType + " " + string.Join(" ", args)).TrimEnd());
        }
        return listener;
    }
}

public static class Messenger<T> {
    public static void AddListener(string eventType, Callback<T> handler) {
        Messenger.Add(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg) {
        Callback<T> callback = Messenger.Listener(eventType, arg) as Callback<T>;
        if (callback != null) {
            callback(arg);
        }
    }
}
