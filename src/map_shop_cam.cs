/*
 * Runs the map shop: clicks on the outer thirds of the screen step the index i through maps, and
 * the camera eases toward a spot in front of and above the chosen map. The button label and
 * shop_buttons read the same PlayerPrefs key that map_class writes, named from i, to choose
 * between buying and selecting. Buying takes the price from the stored money; selecting stores the
 * map name and loads either the tutorial or the loading scene.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using money_namespace;

public class map_shop_cam : MonoBehaviour {

    public Text button_text;

    public Vector3 field;

    

    public int cam_fwd;
    public int cam_up;

    public Text total_money;

    public Transform[] maps;

    public short i = 0;

    public string name;

    public GameObject warning_ui;

    public bool can_change = true;

    // Use this for initialization
    void Start ()
    {
        Time.timeScale = 1.0f;

        // Pads to eight digits, so 1250 shows as 00001250 $.
        total_money.text = PlayerPrefs.GetFloat("all_player_money").ToString("00000000")  + " $";
    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        total_money.text = PlayerPrefs.GetFloat("all_player_money").ToString("00000000") + " $";
        name = i + "_map_purchased";

        if (PlayerPrefs.GetInt(name) == 0)
        {
            button_text.text = "Buy";
        }
        else
        {
            button_text.text = "Select";
        }


        // can_change is set by moveto, so a new click only counts once the camera is within 5
        // units of its spot.
        if (Input.GetMouseButtonDown(0) && can_change == true)
        {
            // On a 1920-pixel screen offset is 640: x above 1280 steps forward, x below 640 steps
            // back, and the middle does nothing.
            int offset = Screen.width / 3;

            // Clicks over UI elements leave the map unchanged.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                if (Input.mousePosition.x > Screen.width - offset)
                {

                    i++;

                }
                if (Input.mousePosition.x < offset)
                {


                    i--;

                }


            }
        }



        // Runs after the input every frame, so any change to i is wrapped before maps is indexed.
        moveto();

    }

    void moveto()
    {
        // Wraps both ways: past the last map goes to 0, and below 0 goes to the last map.
        if (i >= maps.Length)
        {
            i = 0;
        }

        if (i < 0)
        {
            i = (short)(maps.Length - 1);
        }

        // The target spot is cam_fwd units toward negative z and cam_up units up from the map;
        // each frame the camera covers a share of the gap set by 2 times deltaTime, so it slows as
        // it nears.
        transform.position = Vector3.Lerp(transform.position, maps[i].position - Vector3.forward * cam_fwd + Vector3.up * cam_up, 2f * Time.deltaTime);

        // the mighty rotation
        Quaternion rot = Quaternion.LookRotation(maps[i].position - transform.position);

        // Turns at a quarter of the move rate, so the camera may still be turning after it
        // arrives.
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, 0.5f * Time.deltaTime);

        if (Vector3.Distance(transform.position, (maps[i].position - Vector3.forward * cam_fwd + Vector3.up * cam_up)) < 5f)
        {
            can_change = true;
        }

        else
        {
            can_change = false;
        }
    }

    public void shop_buttons()
    {

        name = i + "_map_purchased";

        if (PlayerPrefs.GetInt(name) == 0) //player needs the money to have the map
        {
           
            // The price comes from the map_class on the chosen map.
            if (PlayerPrefs.GetFloat("all_player_money") >= maps[i].GetComponent<map_class>().price)
            {
                float s = PlayerPrefs.GetFloat("all_player_money") - maps[i].GetComponent<map_class>().price;

                PlayerPrefs.SetInt(name, 1);

                PlayerPrefs.SetFloat("all_player_money", s);

                // This label skips the eight-digit format, but LateUpdate rewrites it on the next
                // frame.
                total_money.text = s + " $";

            }
            else
            {
                warning_ui.SetActive(true);
            }
        }
        else //player already bought the map
        {
            PlayerPrefs.SetString("selected_map", maps[i].name);

            int play_times = PlayerPrefs.GetInt("play_times");

            play_times++;

            PlayerPrefs.SetInt("play_times", play_times);

            // The first two selections load the tutorial, and the third and later load the loading
            // scene.
            if (play_times < 3)
            {
                SceneManager.LoadScene("tutorial");
            }
            else
            {
                SceneManager.LoadScene("loading");
            }
        }
    }

    public void btn_desactivator() //the button of the desactivated warning ui
    {
        warning_ui.SetActive(false);
    }

    public void back()
    {
        SceneManager.LoadScene("car_shop_mobile");
    }
}
