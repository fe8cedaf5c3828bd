/*
 * A mine blows up when the player, a police car or a tank touches it, or on the next LateUpdate
 * after touched_bymissle is set from outside. explode_manager pushes nearby bodies, shakes the
 * camera and plays sound when the player is within 50 units, shows the first child as the blast,
 * then after 1.5 seconds hides the mine and leaves a randomly flipped ground mark. The exploded
 * flag blocks further collision triggers during that wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mines : MonoBehaviour {

    public GameObject ground_texture;

    private float radius = 100f;
    private float power = 10000000f;

    private Transform player;

    private AudioSource ads;

    private bool exploded;

    public bool touched_bymissle;

    // Use this for initialization
    void Start () {

        touched_bymissle = false;

        exploded = false;

        ads = GetComponent<AudioSource>();

        player = GameObject.FindGameObjectWithTag("Player").transform;
	}

    void LateUpdate()
    {
        if(touched_bymissle)
        {
            explode_manager();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if(!exploded)
        {
            if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Police" || collision.gameObject.tag == "tank")
            {
                explode_manager();
            }
        }
    } 

    void explode_manager()
    {
        exploded = true;

        // Clearing the flag keeps LateUpdate from triggering the mine again on the next frame.
        touched_bymissle = false;

        // The cast truncates, so 49.9 becomes 49 and still counts as near.
        int distance = (int)Vector3.Distance(transform.position, player.position);

        explode();

        if (distance < 50)
        {
            // Camera shake on the main camera; after_explosion switches it off again.
            Camera.main.GetComponent<Reaktion.JitterMotion>().enabled = true;

            ads.Play();            
        }

        // then we activate the explosion and then explode and destroy
        transform.GetChild(0).gameObject.SetActive(true);

        // Nothing after this line waits; the cleanup happens in the coroutine.
        StartCoroutine(after_explosion());
    }

    IEnumerator after_explosion()
    {
        yield return new WaitForSeconds(1.5f); //the yield should not be the same time as destroy

        // The rest of this method still runs, because it has no further yield after the object is
        // hidden.
        gameObject.SetActive(false);

        ground_effect();

        exploded = false;

        Camera.main.GetComponent<Reaktion.JitterMotion>().enabled = false;

        ads.Stop();
    }

    void ground_effect()
    {
        // Spawned one unit above the mine under its grandparent, keeping the prefab's own
        // rotation.
        GameObject effect = Instantiate(ground_texture, transform.position + Vector3.up, ground_texture.transform.rotation, transform.parent.parent);

        // Int Range excludes the max, so x is 0 through 4.
        int x = Random.Range(0, 5); //cast them randomly see below

        SpriteRenderer rad_sp = effect.GetComponent<SpriteRenderer>();

        switch(x) //random sprites
        {
            case 0:
                rad_sp.flipX = true;
                break;

            case 1:
                rad_sp.flipX = false;
                break;

            case 2:
                rad_sp.flipY = true;
                break;

            case 3:
                rad_sp.flipY = false;
                break;

            case 4:
                rad_sp.flipX = true;
                rad_sp.flipY = true;
                break;

            case 5:
                rad_sp.flipX = false;
                rad_sp.flipY = false;
                break;

        }
    }

    void explode()
    {
        Vector3 pos = transform.position;

        // Layer mask 1 limits the query to the Default layer, and trigger colliders are included.
        Collider[] col_array = Physics.OverlapSphere(pos, radius, 1, QueryTriggerInteraction.Collide);

        foreach (Collider item in col_array)
        { 
            Rigidbody rb = item.GetComponent<Rigidbody>();

            if (item.tag == "traffic_car")
            {
                // Traffic car colliders sit two levels below the object that carries the
                // Rigidbody.
                rb = item.transform.parent.parent.GetComponent<Rigidbody>();
            }

            if (rb != null) //only physical objects are stopped or changed
            {
                //method that says adds an explosive force
                rb.AddExplosionForce(power, pos, radius, 2.0f);
            }
        }
    }
}
