using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out its own scene from empty, as the engine would load it, and runs frames.
public abstract class Scene
{
    protected Scene() => Engine.Reset();

    protected static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged", Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, 0, z);
        g.transform.parent = parent;
        return g;
    }

    protected static Rigidbody Body(string name, float x, float z, string tag = "Untagged")
    {
        GameObject g = Make(name, x, z, tag);
        g.AddComponent<Collider>();
        return g.AddComponent<Rigidbody>();
    }

    // a mine under a group inside a group, with its blast as first child, and the main camera that it shakes
    protected static mines Mine(float x, float z)
    {
        Make("camera", tag: "MainCamera").AddComponent<Camera>().gameObject.AddComponent<Reaktion.JitterMotion>().enabled = false;
        GameObject mine = Make("mine", x, z, "mines", Make("group", x, z, parent: Make("mines").transform).transform);
        mine.AddComponent<Collider>();
        mine.AddComponent<AudioSource>();
        Make("blast", x, z, parent: mine.transform).SetActive(false);
        mines m = mine.AddComponent<mines>();
        m.ground_texture = Engine.Prefab("ground_texture");
        m.ground_texture.AddComponent<SpriteRenderer>();
        return m;
    }

    protected static void Run(float seconds, float step = 0.05f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += step) Engine.Step(step);
    }
}
