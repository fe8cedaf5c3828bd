/*
 * Leads the player through an ordered list of waypoints: a compass object points at the current
 * one, and reaching it within distance pays out by the waypoint's tag, turns on the chase group
 * and moves on. Waypoints are destroyed as they are passed; once the last entry reads as null, the
 * compass hides and this object removes itself.
 */
using UnityEngine;

using money_namespace;

public class levels_gameplay : MonoBehaviour {

    public GameObject chase_group;

    public int currentPoint;

    public GameObject[] wayPoints;

    private Vector3 targetPosition;

    public float distance;

    private Transform player;

    public GameObject money_manager;

    private money money_script;

    public GameObject bousole;

    // Use this for initialization
    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        
        // currentPoint must index a valid waypoint at start.
        targetPosition = wayPoints[currentPoint].transform.position;

        wayPoints[currentPoint].SetActive(true);

        money_script = money_manager.GetComponent<money>();

        bousole.gameObject.SetActive(true);
    }

    void LateUpdate()
    {
        bousole.transform.LookAt(targetPosition);
        // A destroyed Unity object compares equal to null, so this detects that nextPoint has
        // destroyed the final waypoint.
        if (wayPoints[wayPoints.Length - 1] == null)
        {
            bousole.gameObject.SetActive(false);

            Destroy(this.gameObject);

            return;
        }

        if(Vector3.Distance(player.position, targetPosition) < distance)
        {
            // The tag names the deal passed to money, such as police_car or bonus; untagged
            // waypoints pay nothing.
            if(wayPoints[currentPoint].gameObject.tag != "Untagged")
            {
                money.transactions(wayPoints[currentPoint].gameObject.tag);
            }

            chase_group.SetActive(true);

            nextPoint();
        }
    }

    void nextPoint()
    {
        if (wayPoints[wayPoints.Length - 1] != null)
        {
            Destroy(wayPoints[currentPoint]);

            // After the final waypoint is destroyed the index stays on it, so the next LateUpdate
            // sees null and ends the route.
            if (currentPoint == wayPoints.Length - 1) return; //the last one has no next

            currentPoint++;
            targetPosition = wayPoints[currentPoint].transform.position;
            wayPoints[currentPoint].SetActive(true);
        }
    }

}
