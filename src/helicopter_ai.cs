/*
 * An agent heads each frame toward a ground-level point offset from the player, and drops under
 * physics once a bullet hits it. Start must find a tagged Player, the agent and the body before
 * Update runs.
 */
using UnityEngine;

public class helicopter_ai : MonoBehaviour {

    private GameObject player;

    Vector3 x_z_player_pos;

    private UnityEngine.AI.NavMeshAgent agent;

    public float stopping_dist; 

    private Rigidbody rb;

    // Use this for initialization
    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        rb = GetComponent<Rigidbody>(); 
	}
	
	// Update is called once per frame
	void Update ()
    {
        // stopping_dist is taken off both x and z, and y is set to 0; a player at (100, 20, 50)
        // with stopping_dist 10 gives (90, 0, 40).
        x_z_player_pos = new Vector3(player.transform.position.x - stopping_dist, 0, player.transform.position.z - stopping_dist);

        agent.SetDestination(x_z_player_pos);
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Bullet")
        {
            Debug.Log("aaaaaa");
            // Disabling the agent first keeps it from moving the transform, so the body, now
            // non-kinematic with gravity, can fall.
            agent.enabled = false;
            rb.isKinematic = false;
            rb.useGravity = true;
        }
    }
}
