/*
 * Pushes the car along its facing while nitro is on and reports its speed: start_nitro and
 * stop_nitro set the flag that FixedUpdate reads each physics step, and car_speed is measured
 * after any push.
 */
using UnityEngine;

public class Turbo_manager : MonoBehaviour {

    public float car_speed;

    public float nitro_power = 100.0f; //forward push of the nitro

    private bool nitro_on;

    private Rigidbody rb;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (nitro_on)
        {
            rb.velocity = rb.velocity + transform.forward * nitro_power * Time.deltaTime;
        }

        car_speed = rb.velocity.magnitude;
    }

    public void start_nitro()
    {
        nitro_on = true;
    }

    public void stop_nitro()
    {
        nitro_on = false;
    }
}
