/*
 * Spins the object each physics step about every axis whose flag is set, at speed degrees per
 * second; left and right set together cancel out.
 */
using UnityEngine;

public class obj_rot : MonoBehaviour {

    public bool right_rotation;
    public bool left_rotation;
    public bool up_rotation;
    public bool forward_rotation;

    public int speed; //speed of rot

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        if (forward_rotation)
        {
            // deltaTime inside FixedUpdate is the fixed step, so speed 90 with a 0.02 step turns
            // 1.8 degrees per step.
            transform.Rotate(Vector3.forward * Time.deltaTime * speed);
        }


        if (up_rotation)
        {
            transform.Rotate(Vector3.up * Time.deltaTime * speed);
        }

        if (left_rotation)
        {
            transform.Rotate(Vector3.left * Time.deltaTime * speed);
        }

        if (right_rotation)
        {
            transform.Rotate(Vector3.right * Time.deltaTime * speed);
        }
    }
}
