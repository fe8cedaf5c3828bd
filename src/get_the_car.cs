/*
 * An agent chases the player only while the player is both close and slow, and removes itself on
 * touching the player near the end of its path. Start caches the agent, the tagged player and its
 * Turbo_manager, so LateUpdate relies on a tagged Player being present.
 */
using UnityEngine;

public class get_the_car : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent agent;

    private GameObject player;

    private float dst;

    private float pl_spd;

    private Turbo_manager player_turbo;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        player = GameObject.FindGameObjectWithTag("Player");

        player_turbo = player.GetComponent<Turbo_manager>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        pl_spd = player_turbo.car_speed;

        dst = Vector3.Distance(player.transform.position, transform.position);

        // Both must hold: at 20 units and speed 10 it sets a new destination, but at 30 units or
        // speed 20 the agent keeps its last one.
        if(dst < 25.0f && pl_spd < 15.0f)
        {
            agent.SetDestination(player.transform.position);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // remainingDistance measures to the last destination set, so a hit only destroys this
        // object when that path is nearly done.
        if(collision.gameObject.tag == "Player" && agent.remainingDistance < 5.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
