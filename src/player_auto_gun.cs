using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class player_auto_gun : MonoBehaviour {

    public Rigidbody bullet;

    private Transform near_tr; //the targeted police car

    private float fire_cadence;

    private bool fire_yes;

    List<Transform> police_list = new List<Transform>(); //list of police close to auto_gun

    private Vector3 direction;

    // Use this for initialization
    void Start () {

        fire_cadence = 0.1f;

        fire_yes = true;
    }

    void LateUpdate()
    {
        find_police();

        // Fires at most once per fire_cadence (0.1 s); fire_rate clears fire_yes and sets it again
        // after the wait.
        if (fire_yes && police_list.Count != 0)
        {
            nearest();

            StartCoroutine(fire_rate());
        }
    }

    IEnumerator fire_rate()
    {
        fire_yes = false;

        yield return new WaitForSeconds(fire_cadence);

        fire_yes = true;
    }

    void shoot()
    {
        Rigidbody shot = Instantiate(bullet, transform.position + Vector3.up, Quaternion.Euler (new Vector3(0,90, 90)));

        if (near_tr != null)
        {
               // The bullet travels at 50 units per second toward the nearest car.
               shot.velocity = direction * 50;
        }

        // Bullets are removed after 3 seconds whether they hit or not.
        Destroy(shot.gameObject, 3f);
    }


    void nearest() //mega slow
    {
        // Colliders sharing one transform would add it more than once; Distinct keeps one entry
        // each.
        police_list = police_list.Distinct().ToList(); //revove duplocates on the list

        near_tr = police_list[0]; //starting with the first item of police cars

        // Distances are truncated to whole units, so a car less than a unit closer does not
        // replace an earlier one.
        int dist = (int)Vector3.Distance(transform.position, police_list[0].position); //starting calcule the dist from car to police on scene

        for (int j = 1; j < police_list.Count; j++)
        {
            int new_dist = (int)Vector3.Distance(transform.position, police_list[j].position); //closer ones

            if (new_dist < dist) //if approachs then we cahneg
            {
                near_tr = police_list[j]; //nees obj is this police
                dist = new_dist;
            }
        }

        direction = (near_tr.position - transform.position).normalized;

        shoot();
    }

    void find_police()
    {

        police_list.Clear();

        near_tr = null;

        // 50-unit radius around the gun, on all layers.
        Collider[] list = Physics.OverlapSphere(transform.position, 50);

        foreach (Collider g in list)
        {
            if (g.gameObject.tag == "Police" || g.gameObject.tag == "tank")
            {
                police_list.Add(g.transform);
            }

        }

    }

    private void OnEnable()
    {
        // If the object was deactivated mid-wait, fire_rate never sets fire_yes back; this does.
        fire_yes = true;
    }

}
