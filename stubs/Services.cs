// Stand-in for the rest of the Unity engine the game's scripts call (time, waits, camera, audio, sprites,
// input, screen, PlayerPrefs, log, gizmos, application, shaders): plain C#
// written from those calls, not Unity's code. Members marked "host" are for the program that runs the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }

    public static float timeScale = 1f;
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class WaitForSecondsRealtime
{
    internal readonly float seconds;

    public WaitForSecondsRealtime(float time) => seconds = time;
}

public class Camera : Behaviour
{
    public float fieldOfView = 60f;

    public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
}

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public static class AudioListener
{
    public static float volume = 1f;
}

public class SpriteRenderer : Component
{
    public bool flipX, flipY;
}

public enum KeyCode { UpArrow, Alpha4, Alpha6, Alpha8, Keypad4, Keypad6, Keypad8 }

public enum TouchPhase { Began, Ended }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

public static class Input
{
    public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(); // host: keys held from the next frame on

    public static Vector3 mousePosition; // host

    public static bool click; // host: the mouse button goes down on the next frame

    public static Touch[] touches = new Touch[0]; // host: the touches of the next frame

    static HashSet<KeyCode> before = new HashSet<KeyCode>();

    public static int touchCount => touches.Length;

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

    public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);

    public static bool GetMouseButtonDown(int button) => button == 0 && click;

    internal static void EndFrame()
    {
        before = new HashSet<KeyCode>(held);
        click = false;
        touches = new Touch[0];
    }
}

public static class Screen
{
    public static int width = 900; // host
}

public static class PlayerPrefs
{
    internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

    public static int GetInt(string key) => prefs.TryGetValue(key, out object v) ? (int)v : 0;

    public static float GetFloat(string key) => prefs.TryGetValue(key, out object v) ? (float)v : 0f;

    public static string GetString(string key) => prefs.TryGetValue(key, out object v) ? (string)v : ""; // host

    public static void SetInt(string key, int value) => prefs[key] = value;

    public static void SetFloat(string key, float value) => prefs[key] = value;

    public static void SetString(string key, string value) => prefs[key] = value;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Gizmos
{
    public static Color color;

    public static readonly List<(Color color, Vector3 center, float radius)> drawn = new List<(Color, Vector3, float)>(); // host: this frame's

    public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add((color, center, radius));
}

public static class Application
{
    public static readonly List<string> opened = new List<string>(); // host

    public static bool quit; // host: the run is to end

    public static void OpenURL(string url)
    {
        opened.Add(url);
        Console.WriteLine("OpenURL " + url);
    }

    public static void Quit() => quit = true;
}

public static class Shader
{
    public static void WarmupAllShaders() { } // no renderer: nothing to warm
}
