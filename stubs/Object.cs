// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): plain C# written from what the game's scripts call, not Unity's code. Members marked "host"
// are for the program that lays out a scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

#pragma warning disable 660, 661
public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
    {
        var part = original as Component;
        GameObject source = part?.gameObject ?? original as GameObject;
        GameObject clone = source.Clone(parent);
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        clone.Enter();
        if (clone.activeInHierarchy) clone.Wake();
        return part is null ? clone as T : clone.components[source.components.IndexOf(part)] as T;
    }

    /// <summary>
    /// Casts to GameObject, so passing a component throws here, whereas Unity's Destroy removes
    /// just that component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add(((GameObject)obj, Engine.time + t));

    /// <summary>
    /// Also takes only a GameObject, where Unity accepts a component and keeps its object.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
}

public class GameObject : Object
{
    public string tag = "Untagged";

    internal readonly List<Component> components = new List<Component>();

    internal bool inScene, kept;

    public GameObject(string name) : this(name, true) { } // host

    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        Add(new Transform());
        if (inScene) Enter();
    }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public Transform transform => (Transform)components[0];

    public GameObject gameObject => this;

    public T AddComponent<T>() where T : Component, new() // host
    {
        T c = Add(new T());
        if (inScene && activeInHierarchy && c is MonoBehaviour m) m.Wake();
        return c;
    }

    T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Searches inactive children too in this stub, whereas Unity's GetComponentInChildren skips
    /// inactive objects by default.
    /// </summary>
    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// A tag that is not defined just gives null here, where Unity throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

    /// <summary>
    /// Deactivating sends no OnDisable in this stub, unlike Unity.
    /// </summary>
    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        if (inScene && !was && activeInHierarchy) Wake();
    }

    internal void Wake()
    {
        foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) m.Wake();
        foreach (Transform child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Wake();
    }

    internal void Enter()
    {
        inScene = true;
        Engine.objects.Add(this);
        foreach (Transform child in transform.children) child.gameObject.Enter();
    }

    internal GameObject Clone(Transform parent)
    {
        var clone = new GameObject(name + "(Clone)", false) { tag = tag, activeSelf = activeSelf };
        foreach (Component c in components.Skip(1)) clone.Add(c.Copy());
        clone.transform.parent = parent;
        clone.transform.position = transform.position;
        clone.transform.rotation = transform.rotation;
        foreach (Transform child in transform.children) child.gameObject.Clone(clone.transform);
        return clone;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public string tag => gameObject.tag;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal virtual Component Copy()
    {
        var c = (Component)MemberwiseClone();
        c.destroyed = false;
        return c;
    }
}

public class Behaviour : Component
{
    bool on = true;

    public bool enabled
    {
        get => on;
        // Disabling sends no OnDisable here either, unlike Unity.
        set
        {
            bool was = on;
            on = value;
            if (!was && value && this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Send(m, "OnEnable");
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Engine.Run(new Engine.Routine { owner = this, it = routine });

    internal void Wake()
    {
        if (!awoken)
        {
            awoken = true;
            Engine.Send(this, "Awake");
        }
        if (enabled) Engine.Send(this, "OnEnable");
    }

    internal override Component Copy()
    {
        var c = (MonoBehaviour)base.Copy();
        c.awoken = c.started = false;
        return c;
    }
}

public class Transform : Component
{
    Vector3 at;

    Transform up;

    internal readonly List<Transform> children = new List<Transform>();

    /// <summary>
    /// Children keep their own rotation and position when this changes, unlike Unity, where they
    /// turn with the parent.
    /// </summary>
    public Quaternion rotation = Quaternion.identity;

    public Vector3 position
    {
        get => at;
        set
        {
            Vector3 moved = value - at;
            at = value;
            foreach (Transform child in children) child.position += moved;
        }
    }

    public Vector3 forward => rotation * Vector3.forward;

    public Transform parent // host sets it
    {
        get => up;
        set
        {
            up?.children.Remove(this);
            up = value;
            up?.children.Add(this);
        }
    }

    public void Translate(Vector3 translation) => position += rotation * translation; // in its own axes

    public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - at);

    public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

    public int GetSiblingIndex() => up != null ? up.children.IndexOf(this) : Engine.objects.Where(o => o.transform.up == null).ToList().IndexOf(gameObject);

    public Transform GetChild(int index) => children[index];
}
