// Stand-ins for two outside assets the game uses, written from the game's calls and not from the assets' code:
// EVP.VehicleController (a vehicle physics asset) drives the car from steerInput and throttleInput;
// Reaktion.JitterMotion (a motion asset) shakes its object while enabled.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float steerInput, throttleInput;

        public float topSpeed = 20f, steerRate = 60f; // metres a second at full throttle, degrees a second at full steer

        void FixedUpdate()
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            transform.Rotate(Vector3.up * (steerInput * steerRate * Time.deltaTime));
            rb.velocity = transform.forward * (throttleInput * topSpeed) + Vector3.up * rb.velocity.y;
        }
    }
}

namespace Reaktion
{
    public class JitterMotion : MonoBehaviour
    {
        public float amplitude = 0.2f;

        Vector3 origin;

        void OnEnable() => origin = transform.position;

        void Update() => transform.position = origin + new Vector3(Shake(), Shake(), Shake());

        float Shake() => Random.Range(-100, 101) / 100f * amplitude;
    }
}
