/*
 * A body turns toward the player on the horizontal plane every physics step and flies toward it
 * while farther than 25 units. The distance for that test is refreshed by a coroutine only every
 * two seconds, so the flying can go on for up to two seconds after the body has closed in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class helicopter_ai_phy : MonoBehaviour {

    private Vector3 direction;

    public int speed;

    public float rotation_speed;

    private Vector3 start_pos;

    private Transform player;

    private Rigidbody rb;

    public float dist;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        StartCoroutine(calculator());
    }

    void FixedUpdate()
    {
        // At 25 units or less the velocity is not touched here, so the body keeps whatever
        // velocity it last had.
        if (dist > 25.0f)
        {
            // direction is not normalized, so the speed grows with distance; it holds the value
            // from the previous step's rotation call, and is zero on the first step.
            rb.velocity = direction * speed * Time.deltaTime;
        }

        rotation();
    }

    void rotation()
    {
        direction = player.position - transform.position;

        direction.y = 0;
        Quaternion rot = Quaternion.LookRotation(direction);

        transform.rotation = Quaternion.Slerp(transform.rotation, rot, rotation_speed * Time.deltaTime);
    }


    IEnumerator calculator()
    {
        while (enabled)
        {
            dist = Vector3.Distance(transform.position, player.position);

            yield return new WaitForSeconds(2.0f);
        }
    }

}
