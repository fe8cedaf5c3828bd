using UnityEngine;

public class get_the_car : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent agent;

    private GameObject player;

    private float dst;

    private float pl_spd;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        player = GameObject.FindGameObjectWithTag("Player");

        pl_spd = player.GetComponent<Turbo_manager>().car_speed;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        pl_spd = player.GetComponent<Turbo_manager>().car_speed;

        dst = Vector3.Distance(player.transform.position, transform.position);

        if(dst < 25.0f && pl_spd < 15.0f)
        {
            agent.SetDestination(player.transform.position);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Player" && agent.remainingDistance < 5.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
