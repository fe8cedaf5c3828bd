// Stand-in for the Unity engine's player loop, for the host: the scene's objects and Engine.Step, which runs
// one frame in Unity's order of messages. Plain C# written from what the game's scripts expect; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator it;
        public double gameAt, realAt;
        public int frame;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();

    internal static readonly List<(GameObject obj, double at)> destroys = new List<(GameObject, double)>();

    static readonly List<Routine> routines = new List<Routine>();

    static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

    internal static double time, realtime;

    static int frame;

    // host: an object kept out of the scene, to be copied by Instantiate
    public static GameObject Prefab(string name) => new GameObject(name, false);

    // host: starts again from an empty scene
    public static void Reset()
    {
        objects.Clear();
        destroys.Clear();
        routines.Clear();
        time = realtime = 0;
        Time.deltaTime = 0;
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        PlayerPrefs.prefs.Clear();
        Physics.touching.Clear();
        Gizmos.drawn.Clear();
        Application.opened.Clear();
        Application.quit = false;
        EventSystems.EventSystem.pointerOverUI = false;
        Input.held.Clear();
        Input.EndFrame();
        SceneManager.Reset();
    }

    // host: runs one frame of the given real seconds
    public static void Step(float seconds)
    {
        frame++;
        realtime += seconds;
        Time.deltaTime = seconds * Time.timeScale;
        time += Time.deltaTime;

        foreach (MonoBehaviour m in Live<MonoBehaviour>().Where(m => Runs(m, false) && !m.started))
        {
            m.started = true;
            Send(m, "Start");
        }

        // FixedUpdate and the physics step run once per frame with the whole frame's delta, unlike
        // Unity, which runs them in fixed steps of Time.fixedDeltaTime, none or several per frame.
        if (Time.deltaTime > 0)
        {
            SendAll("FixedUpdate");
            Physics.Step(Time.deltaTime);
        }

        SendAll("Update");
        foreach (Routine r in routines.ToList())
        {
            if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
            else if (frame > r.frame && time + 1e-6 >= r.gameAt && realtime + 1e-6 >= r.realAt)
            {
                routines.Remove(r);
                Run(r);
            }
        }
        SendAll("LateUpdate");
        Gizmos.drawn.Clear();
        SendAll("OnDrawGizmos");

        foreach (var due in destroys.Where(d => d.at <= time + 1e-6).ToList())
        {
            destroys.Remove(due);
            Kill(due.obj);
        }
        if (SceneManager.loading != null) SceneManager.Load();
        Input.EndFrame();
    }

    internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

    static bool Runs(MonoBehaviour m, bool started) => m.enabled && m.gameObject.activeInHierarchy && !m.destroyed && (m.started || !started);

    internal static void SendAll(string message, bool started = true, params object[] args)
    {
        foreach (MonoBehaviour m in Live<MonoBehaviour>()) if (Runs(m, started)) Send(m, message, args);
    }

    internal static void Send(MonoBehaviour m, string message, params object[] args)
    {
        if (!messages.TryGetValue((m.GetType(), message), out MethodInfo method))
            messages[(m.GetType(), message)] = method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // DoNotWrapExceptions lets a script's exception end the Step call, unlike Unity, which
        // logs it and goes on with the frame.
        method?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
    }

    internal static void Run(Routine r)
    {
        if (!r.it.MoveNext()) return;
        r.frame = frame;
        // Anything else yielded, such as null or a nested IEnumerator, resumes next frame, unlike
        // Unity, which first runs a yielded IEnumerator to its end.
        r.gameAt = time + (r.it.Current is WaitForSeconds wait ? wait.seconds : 0);
        r.realAt = realtime + (r.it.Current is WaitForSecondsRealtime real ? real.seconds : 0);
        routines.Add(r);
    }

    internal static void Kill(GameObject g)
    {
        if (g.destroyed) return;
        foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
        foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => m.awoken)) Send(m, "OnDestroy");
        g.destroyed = true;
        g.components.ForEach(c => c.destroyed = true);
        g.transform.parent = null;
        objects.Remove(g);
    }
}
