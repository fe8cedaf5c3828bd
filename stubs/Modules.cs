// Stand-in for the parts of the Unity engine the game's scripts call outside UnityEngine itself (navigation,
// UI, event system, scene loading): plain C# written from those calls, not Unity's code. Members marked
// "host" are for the program that runs the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    // drives straight to its destination
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f; // host

        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public float remainingDistance => destination is Vector3 d ? Vector3.Distance(transform.position, d) : float.PositiveInfinity;

        internal void Move(float dt)
        {
            if (destination is not Vector3 d) return;
            float left = remainingDistance, step = speed * dt;
            transform.position = left <= step ? d : transform.position + (d - transform.position) * (step / left);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static bool pointerOverUI; // host: the pointer is over a UI element

        public static EventSystem current => Engine.Live<EventSystem>().FirstOrDefault(e => e.enabled);

        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static readonly List<string> buildList = new List<string>(); // host: the build's scenes in order

        public static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>(); // host: lays a scene out

        static Scene active;

        internal static string loading;

        public static void LoadScene(string sceneName) => loading = sceneName;

        public static void LoadScene(int sceneBuildIndex) => loading = buildList[sceneBuildIndex];

        public static Scene GetActiveScene() => active;

        internal static void Load()
        {
            active = new Scene { name = loading, buildIndex = buildList.IndexOf(loading) };
            loading = null;
            foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Engine.Kill(o);
            if (layouts.TryGetValue(active.name, out Action layout)) layout();
            Engine.SendAll("OnLevelWasLoaded", false, active.buildIndex);
        }

        internal static void Reset()
        {
            buildList.Clear();
            layouts.Clear();
            active = default;
            loading = null;
        }
    }
}
