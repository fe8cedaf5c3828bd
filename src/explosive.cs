using System.Collections;
using UnityEngine;

public class explosive : MonoBehaviour {

    public short expl_power;
    public short expl_radius;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision collision) //we use OnCollision as it is a physical object on scene that is not trigger
    {
        Vector3 center_pos = transform.position;

        // Only colliders within expl_radius of the explosive's position at the moment of impact
        // are gathered.
        Collider[] overlap_arr = Physics.OverlapSphere(center_pos, expl_radius); //creates a imaginary sphere around the explosive

        foreach(Collider chosen in overlap_arr) //the sphere selects any physic object inside
        {
            if (chosen.attachedRigidbody != null) //if it has a rigidbody then we know it is a physic object
            {
                Rigidbody explosion_received = chosen.attachedRigidbody;

                var chosen_agent = explosion_received.GetComponent<UnityEngine.AI.NavMeshAgent>();

                if (explosion_received != null) //we will apply the actual physical explosive 
                {

                    if(chosen_agent != null)
                    {
                        // The agent is switched off before the push so it does not keep steering
                        // the body while the force acts.
                        chosen_agent.enabled = false;
                    }

                    explosion_received.AddExplosionForce(expl_power, center_pos, expl_radius);

                    // A body already asleep after the push gets its agent back at once; a moving
                    // one waits in agent_back.
                    if (explosion_received.IsSleeping() && chosen_agent != null)
                    {
                        chosen_agent.enabled = true;
                    }
                    else if (chosen_agent != null) //pushed: its agent comes back once the body is at rest
                    {
                        StartCoroutine(agent_back(explosion_received, chosen_agent));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls once per frame until the body sleeps; if the body is destroyed first, its agent is
    /// left disabled.
    /// </summary>
    IEnumerator agent_back(Rigidbody body, UnityEngine.AI.NavMeshAgent agent)
    {
        while (body != null && !body.IsSleeping())
        {
            yield return null;
        }

        if (body != null)
        {
            agent.enabled = true;
        }
    }
}
