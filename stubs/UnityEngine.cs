/**
 * Stand-in for Unity's engine (UnityEngine), which can't run here: not a rebuild, only the members
 * that the game's scripts, the example and the tests call. Engine is the host's side: it starts a
 * fresh scene and runs the frames that Unity would run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Component {
    public GameObject gameObject;
}

public class MonoBehaviour : Component {
    internal bool started;

    /** Runs the named method once game time has moved on that far. */
    public void Invoke(string methodName, float time) {
        Engine.invokes.Add((Time.time + time, this, methodName));
    }
}

public class GameObject {
    public string name;
    public bool activeSelf = true;
    internal List<Component> components = new List<Component>();

    public GameObject(string name) {
        this.name = name;
        Engine.objects.Add(this);
    }

    /** The first active object of that name, null where none. */
    public static GameObject Find(string name) {
        // A name is compared whole here, unlike Unity, which walks the hierarchy for each '/'.
        return Engine.objects.Find(o => o.activeSelf && o.name == name);
    }

    public T AddComponent<T>() where T : Component, new() {
        return (T)Add(new T());
    }

    public Component AddComponent(string className) {
        return Add((Component)Activator.CreateInstance(Type.GetType("UnityEngine." + className, true)));
    }

    Component Add(Component component) {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component {
        return components.OfType<T>().FirstOrDefault();
    }

    /** The scene has no hierarchy: the object alone is shown or hidden. */
    public void SetActiveRecursively(bool state) {
        activeSelf = state;
    }

    /** Calls the method of that name, public or not, on each behaviour of the object. */
    public void SendMessage(string methodName) {
        bool received = false;
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
            received |= Engine.Call(behaviour, methodName);
        }
        if (!received) {
            Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
        }
    }
}

public class AudioClip {
    public string name;
    public float length;
}

public enum AudioRolloffMode { Logarithmic }

public class AudioSource : Component {
    /** The clips started since the scene began, in order. */
    public static List<string> started = new List<string>();

    public AudioClip clip;
    public bool loop;
    public bool playOnAwake;
    public float volume = 1f;
    public AudioRolloffMode rolloffMode;
    public float time;
    public bool isPlaying;

    public void Play() {
        time = 0;
        isPlaying = true;
        // A null clip throws here, unlike Unity, which plays nothing.
        started.Add(clip.name);
        Console.WriteLine("sound " + clip.name + " (" + gameObject.name + ")");
    }

    public void Pause() {
        isPlaying = false;
    }

    internal void Move(float seconds) {
        if (!isPlaying) {
            return;
        }
        time += seconds;
        if (time >= clip.length) {
            time = loop ? time % clip.length : 0;
            isPlaying = loop;
        }
    }
}

public static class Time {
    public static float time;
}

public static class Random {
    static System.Random random = new System.Random();

    /** max left out */
    public static int Range(int min, int max) {
        return random.Next(min, max);
    }
}

public enum KeyCode { Escape }

public static class Input {
    internal static List<KeyCode> pressed = new List<KeyCode>();

    public static bool GetKeyDown(KeyCode key) {
        return pressed.Contains(key);
    }
}

/** Kept in memory, for the run. */
public static class PlayerPrefs {
    static Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) {
        return ints.GetValueOrDefault(key, defaultValue);
    }

    public static void SetInt(string key, int value) {
        ints[key] = value;
    }
}

/** The host's side of the engine: the example and the tests. */
public static class Engine {
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();

    /** A fresh scene: no objects, Invokes, listeners, time, sounds or activity calls. */
    public static void NewScene() {
        objects.Clear();
        invokes.Clear();
        Messenger.listeners.Clear();
        Input.pressed.Clear();
        AudioSource.started.Clear();
        AndroidJavaObject.activity.calls.Clear();
        Time.time = 0;
    }

    /** Android's back key and the like: Input.GetKeyDown sees it in the next frame. */
    public static void Press(KeyCode key) {
        Input.pressed.Add(key);
    }

    /** One frame of that many seconds. */
    public static void Step(float seconds) {
        Time.time += seconds;
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started)) {
            behaviour.started = true;
            Call(behaviour, "Start");
        }
        foreach (MonoBehaviour behaviour in Behaviours()) {
            Call(behaviour, "Update");
        }
        for (var due = invokes.Find(i => i.at <= Time.time); due.target != null; due = invokes.Find(i => i.at <= Time.time)) {
            invokes.Remove(due);
            Call(due.target, due.method);
        }
        foreach (AudioSource audio in objects.SelectMany(o => o.components.OfType<AudioSource>())) {
            audio.Move(seconds);
        }
        Input.pressed.Clear();
    }

    static MonoBehaviour[] Behaviours() {
        return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
    }

    internal static bool Call(object target, string method) {
        MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        return info != null;
    }
}

}
