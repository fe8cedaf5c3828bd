using UnityEngine;

public class chase_stars : MonoBehaviour {

    public int penality; //stars of the chase, one more for each police car
}
