using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class expolder : MonoBehaviour 
{
    private float radius = 70;
    private float power = 5000000;

    void OnEnable()
    {
        // Each enable starts a new run, so re-enabling the object repeats all three blasts.
        StartCoroutine(multiple_explosions());
    }


    /// <summary>
    /// Blasts at 0, 4 and 8 seconds after enabling.
    /// </summary>
    IEnumerator multiple_explosions()
    {
        explode();

        yield return new WaitForSeconds(4f);

        explode();

        yield return new WaitForSeconds(4f);

        explode();
    }

    void OnCollisionEnter(Collision other) //the tank shoots the projectile mine and like a bomb is effects here
    {
        switch (other.gameObject.tag)
        {
            case "Police":
                other.gameObject.GetComponent<MOVER>().current_health = 0.0f;
                break;

            case "tank":
                other.gameObject.GetComponent<MOVER>().current_health = 0.0f;
                break;

            case "Player":
                other.gameObject.GetComponent<busted_wrecked_manager>().armor_img.fillAmount = 0.0f;
                break;
        }
    }

    private void explode()
    {
        Vector3 pos = transform.position;

        // Layer mask 1 limits the query to layer 0, and trigger colliders are counted too.
        Collider[] col_array = Physics.OverlapSphere(pos, radius, 1, QueryTriggerInteraction.Collide);

        foreach (Collider item in col_array)
        {
            // A mine in range is only flagged here; the mine runs its own explosion from its
            // LateUpdate.
            if (item.tag == "mines") //chain mines
            {
                item.gameObject.GetComponent<mines>().touched_bymissle = true;
            }

            if (item.gameObject != this.gameObject) //the object itself is not pushed by its own explosion
            {

                Rigidbody rb = item.GetComponent<Rigidbody>();

                if (item.tag == "traffic_car")
                {
                    // Traffic car colliders sit two levels below the object holding the Rigidbody,
                    // so the force goes to the grandparent.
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
}
