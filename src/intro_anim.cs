/*
 * Places the object at a random point, moves it a fixed step each physics tick toward a point 5
 * units behind where it was placed in the scene, and reloads the intro scene every 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

public class intro_anim : MonoBehaviour {

    public Vector3 st_pos;
    public Vector3 aw_pos;

    int x, y, z;

	void Awake()
    {
        aw_pos = transform.position;

        // Awake runs before Start moves the object, so the target comes from its placement in the
        // scene.
        aw_pos = new Vector3(aw_pos.x, aw_pos.y, aw_pos.z - 5f);
    }

    // Use this for initialization
    void Start ()
    {
        // Int Range excludes the max, so each coordinate is 50 to 99.
        x = Random.Range(50, 100);
        y = Random.Range(50, 100);
        z = Random.Range(50, 100);

        st_pos = new Vector3(x, y, z);

        

        transform.position = st_pos;

        StartCoroutine(loop());
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        if(Vector3.Distance(transform.position, aw_pos) >= 0.5f)
        {
            // Moves one unit along the current facing, then LookAt re-aims so that the next step
            // heads at the target.
            transform.Translate(Vector3.forward);

            transform.LookAt(aw_pos);
        }
    }
    IEnumerator loop()
    {
        while(enabled)
        {
            yield return new WaitForSeconds(10f);

            SceneManager.LoadScene("INTRO_ANIM");
        }
    }
}
