/*
 * Swaps from the main camera to a back, left or right view while 8, 4 or 6 is held on the number
 * row or the keypad, and back on release. Start finds the main camera by tag, which only finds
 * active objects, and turns the three extra views off.
 */
using UnityEngine;

public class player_cams : MonoBehaviour {

    public GameObject back_cam;
    public GameObject right_cam;
    public GameObject left_cam;

    private GameObject main_cam;

    // Use this for initialization
    void Start () {

        // The reference is kept because a tag search cannot find the camera object once it has
        // been deactivated here.
        main_cam = GameObject.FindGameObjectWithTag("MainCamera");

        back_cam.SetActive(false);
        right_cam.SetActive(false);
        left_cam.SetActive(false);

    }
	
	// Update is called once per frame
	void Update () {
		
        if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
        {
            main_cam.SetActive(false);
            back_cam.SetActive(true);
        }
        // Releasing a key turns the main camera back on even if another view key is still held, so
        // two views can be active at once.
        if (Input.GetKeyUp(KeyCode.Alpha8) || Input.GetKeyUp(KeyCode.Keypad8))
        {
            main_cam.SetActive(true);
            back_cam.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
        {
            main_cam.SetActive(false);
            left_cam.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.Alpha4) || Input.GetKeyUp(KeyCode.Keypad4))
        {
            main_cam.SetActive(true);
            left_cam.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
        {
            main_cam.SetActive(false);
            right_cam.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.Alpha6) || Input.GetKeyUp(KeyCode.Keypad6))
        {
            main_cam.SetActive(true);
            right_cam.SetActive(false);
        }
    }
}
