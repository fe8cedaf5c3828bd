using UnityEngine;

public class MOVER : MonoBehaviour {

    public float current_health = 100.0f; //0 when the car is wrecked
}
