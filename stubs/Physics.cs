// Stand-in for Unity's physics (Rigidbody, Collider, Collision, Physics): plain C# written from what the game's
// scripts call, not Unity's code. Colliders are spheres; bodies move by their velocity, and gravity pulls them
// down to the ground at y = 0.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity;

    public bool isKinematic, useGravity = true;

    public float mass = 1f; // host

    // as a force held for one physics step of 0.02 s, falling off to nothing at the radius
    public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
    {
        float distance = Vector3.Distance(transform.position, explosionPosition);
        if (isKinematic || distance >= explosionRadius) return;
        Vector3 away = (transform.position - explosionPosition + Vector3.up * upwardsModifier).normalized;
        velocity += away * (explosionForce * (1 - distance / explosionRadius) / mass * 0.02f);
    }

    public bool IsSleeping() => velocity.magnitude < 0.01f;
}

public class Collider : Component
{
    public float radius = 0.5f; // host

    public Rigidbody attachedRigidbody
    {
        get
        {
            Rigidbody body = null;
            for (Transform t = transform; body == null && t != null; t = t.parent) body = t.GetComponent<Rigidbody>();
            return body;
        }
    }
}

public class Collision
{
    public GameObject gameObject { get; internal set; }
}

public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

public static class Physics
{
    internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    /// <summary>
    /// layerMask and queryTriggerInteraction are ignored here, unlike Unity, which filters
    /// colliders by them.
    /// </summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = default) =>
        Engine.Live<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();

    internal static void Step(float dt)
    {
        foreach (Rigidbody rb in Engine.Live<Rigidbody>().Where(b => !b.isKinematic))
        {
            if (rb.useGravity) rb.velocity.y -= 9.81f * dt;
            Vector3 p = rb.transform.position + rb.velocity * dt;
            if (rb.useGravity && p.y < 0)
            {
                p.y = 0;
                rb.velocity.y = 0;
            }
            rb.transform.position = p;
        }

        foreach (AI.NavMeshAgent agent in Engine.Live<AI.NavMeshAgent>().Where(a => a.enabled)) agent.Move(dt);

        List<Collider> colliders = Engine.Live<Collider>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                // Each newly touching pair gets OnCollisionEnter on both sides even when neither
                // has a Rigidbody, which Unity requires; no OnCollisionStay or OnCollisionExit is
                // ever sent.
                if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) touching.Remove((a, b));
                else if (touching.Add((a, b)))
                {
                    Hit(a, b);
                    Hit(b, a);
                }
            }
    }

    static void Hit(Collider self, Collider other)
    {
        foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            Engine.Send(m, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
    }
}
