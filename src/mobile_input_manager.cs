/*
 * Turns touches into driving input for the player's vehicle: the right and left thirds of the
 * screen steer, the middle third runs nitro while held, and holding both sides at once reverses.
 * The beginning and end of each touch set flags and inputs, and throttle is then decided every
 * physics step from the two side flags. Start must find a tagged Player that carries the vehicle
 * controller and Turbo_manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class mobile_input_manager : MonoBehaviour
{
    protected int alpha;

    private Transform player;

    private EVP.VehicleController vc;

    public bool left_press;

    public bool right_press;

    public bool nitro_on; 

    private int offset;

    private Turbo_manager tm;

    void Start( )
    {
        // Worked out once, so the thirds follow the screen width at start.
        offset = Screen.width / 3;

        player = GameObject.FindGameObjectWithTag("Player").transform;

        vc = player.GetComponent<EVP.VehicleController>();

        tm = player.GetComponent<Turbo_manager>();
    }

    void FixedUpdate()
    {
        if (Input.touchCount > 0)
        {
            Touch[] myTouches = Input.touches;

            foreach (Touch touch in myTouches)
            {

                if (touch.phase == TouchPhase.Began)
                {
                    if (touch.position.x > Screen.width - offset)
                    {
                        vc.steerInput = 1f;
                        right_press = true;
                    }

                    if (touch.position.x < offset)
                    {
                        left_press = true;
                        vc.steerInput = -1f;
                    }

                    // With width 1080 offset is 360: x above 720 steers right, below 360 steers
                    // left, and 361 to 719 starts nitro; x of exactly 360 or 720 does nothing.
                    if(touch.position.x > offset)
                    {
                        if(touch.position.x < Screen.width - offset)
                        {
                            tm.start_nitro();
                        }
                        
                    }
                }
                
                

                // Ending a side touch resets steering to 0 even if the other side is still held.
                if (touch.phase == TouchPhase.Ended)
                {
                    if (touch.position.x > Screen.width - offset)
                    {
                        vc.steerInput = 0;
                        right_press = false;
                    }

                    if (touch.position.x < offset)
                    {
                        left_press = false;
                        vc.steerInput = 0;
                    }

                    if (touch.position.x > offset)
                    {
                        if (touch.position.x < Screen.width - offset)
                        {

                            tm.stop_nitro();

                        }

                    }
                }
            }
        }
        // With both sides held the car reverses at full power with straight steering; otherwise
        // throttle is set to 0.8 every step, so the car keeps driving forward.
        if (left_press && right_press)
        {
            vc.throttleInput = -1;
            vc.steerInput = 0;
        }

        else
        vc.throttleInput = 0.8f;
    }

}
