/*
 * Zooms a camera: holding Up Arrow widens the field of view by update_view_rate each physics step,
 * and otherwise it narrows by the same amount, always kept between min_view and max_view.
 */
using UnityEngine;

public class mini_map : MonoBehaviour {

    Camera cam;

    public float update_view_rate = 0;
    public float max_view = 0;
    public float min_view = 0;

    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
    }

    void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            cam.fieldOfView = cam.fieldOfView + update_view_rate;
        }
        else
            cam.fieldOfView = cam.fieldOfView - update_view_rate;

        cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, min_view, max_view);
    }
}
