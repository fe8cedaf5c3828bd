/*
 * Checks the menu and scenery scripts by laying out a small scene for each, stepping frames
 * through Engine and asserting on what the scripts leave in transforms, active flags, texts,
 * PlayerPrefs, the active scene and audio. Each test starts from the empty scene the Scene base
 * constructor resets, so nothing carries over between them. On joins the names of the active
 * objects into one string, so a single assertion checks a whole sequence of states. Shop, Click
 * and Play build and drive the map shop that two tests share.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    /// <summary>
    /// Checks each object's own flag, not its parents'; with only green and red active it gives
    /// "greenred ".
    /// </summary>
    static string On(params GameObject[] all) => string.Join("", all.Where(g => g.activeSelf).Select(g => g.name)) + " ";

    [Fact]
    public void gismo_draws_a_wire_sphere_in_its_colour()
    {
        var color = new Color(1, 0, 0);
        Make("spawn", 1, 3).AddComponent<gismo>().gismo_color = color;
        // Engine clears Gizmos.drawn just before sending OnDrawGizmos, so after one step Single
        // sees only this frame's sphere, expected at the object's position with radius 2.
        Engine.Step(0.05f);
        Assert.Equal((color, new Vector3(1, 0, 3), 2f), Gizmos.drawn.Single());
    }

    [Fact]
    public void intro_anim_flies_from_a_random_point_to_behind_its_place_and_reloads_the_intro()
    {
        intro_anim intro = null;
        int laid = 0;
        SceneManager.buildList.Add("INTRO_ANIM");
        (SceneManager.layouts["INTRO_ANIM"] = () =>
        {
            laid++;
            intro = Make("intro", 0, 5).AddComponent<intro_anim>();
        })();
        intro_anim first = intro;
        Engine.Step(0.05f);
        Assert.All(new[] { first.st_pos.x, first.st_pos.y, first.st_pos.z }, v => Assert.InRange(v, 50, 99));
        // With the first step this is 9.85 s, and the object is expected within 0.5 of the origin,
        // 5 short of where it was laid along z.
        Run(9.8f);
        Vector3 stop = first.transform.position;
        Assert.True(Vector3.Distance(stop, new Vector3()) < 0.5f);
        Engine.Step(0.05f);
        Assert.True(stop.Equals(first.transform.position) && laid == 1);
        // 0.05 + 9.8 + 0.05 + 0.15 gives 10.05 s; the reload has laid a new intro, and the old
        // component now compares equal to null.
        Run(0.15f); // 10 s after its start
        Assert.True(laid == 2 && first == null && intro != null);
    }

    [Fact]
    public void light_traffic_goes_green_orange_red_orange()
    {
        var lights = Make("lights").AddComponent<light_traffic>();
        lights.time = 5;
        lights.orange_life = 1;
        GameObject[] all = { lights.green_light = Make("green"), lights.orange_light = Make("orange"), lights.red_light = Make("red") };
        string seen = "";
        // With 0.5 s steps the samples fall at 2, 5, 7, 10 and 12 s.
        foreach (float seconds in new[] { 2f, 3f, 2f, 3f, 2f })
        {
            Run(seconds, 0.5f);
            seen += On(all);
        }
        Assert.Equal("green orange red orange green ", seen);
    }

    [Fact]
    public void map_class_stores_whether_each_map_is_bought()
    {
        Transform maps = Make("maps").transform;
        map_class[] map = new[] { "desert", "city", "snow" }.Select(n => Make(n, parent: maps).AddComponent<map_class>()).ToArray();
        map[0].is_purchased = true;
        // Map 1 is stored as bought beforehand; after one step the stored flags are 1, 1, 0 by
        // index and map 1 reads as bought, so the flags go both ways.
        PlayerPrefs.SetInt("1_map_purchased", 1);
        Engine.Step(0.05f);
        Assert.Equal(new[] { 1, 1, 0 }, map.Select((m, i) => PlayerPrefs.GetInt(i + "_map_purchased")));
        Assert.True(map[1].is_purchased);
    }

    static map_shop_cam Shop()
    {
        // The order here gives scene indices 0 to 3.
        SceneManager.buildList.AddRange(new[] { "map_shop", "tutorial", "loading", "car_shop_mobile" });
        Make("events").AddComponent<EventSystem>();
        var shop = Make("camera", 0, -50).AddComponent<map_shop_cam>();
        shop.maps = new[] { "desert", "city", "snow" }.Select((name, i) =>
        {
            var map = Make(name, 100 * i, 0, parent: Make("maps").transform).AddComponent<map_class>();
            map.price = new[] { 0, 500, 5000 }[i];
            map.is_purchased = i == 0;
            return map.transform;
        }).ToArray();
        shop.cam_fwd = 10;
        shop.cam_up = 5;
        shop.button_text = Make("button").AddComponent<Text>();
        shop.total_money = Make("money").AddComponent<Text>();
        (shop.warning_ui = Make("warning")).SetActive(false);
        PlayerPrefs.SetFloat("all_player_money", 1000);
        // Five seconds let the camera settle on the first map, which is bought and costs 0.
        Run(5f);
        return shop;
    }

    static void Click(float x, float seconds = 5f)
    {
        // EndFrame clears click after the first step, so each call makes one click; with
        // Screen.width at 900, x 800 is on the right and 100 on the left.
        Input.click = true;
        Input.mousePosition = new Vector3(x, 100, 0);
        Run(seconds);
    }

    static void Play(map_shop_cam shop, string scene, string map)
    {
        shop.shop_buttons();
        Engine.Step(0.05f);
        Assert.Equal((scene, map), (SceneManager.GetActiveScene().name, PlayerPrefs.GetString("selected_map")));
    }

    [Fact]
    public void map_shop_cam_browses_buys_and_plays_a_map()
    {
        map_shop_cam shop = Shop();
        // Money shows as eight zero-padded digits and " $".
        Assert.Equal(("00001000 $", "Select"), (shop.total_money.text, shop.button_text.text));
        // The next map, city at x 100, is not bought, and the camera glides to 10 back and 5 up of
        // it, near (100, 5, -10).
        Click(800);
        Assert.Equal("Buy", shop.button_text.text);
        Assert.True(Vector3.Distance(shop.transform.position, new Vector3(100, 5, -10)) < 5);
        shop.shop_buttons();
        Engine.Step(0.05f);
        // Buying city for 500 out of 1000 leaves 500.
        Assert.Equal(("00000500 $", "Select"), (shop.total_money.text, shop.button_text.text));
        // Here play_times is unset and the shop loads tutorial; with play_times 3 the other test
        // expects loading.
        Play(shop, "tutorial", "city");
        shop.back();
        Engine.Step(0.05f);
        Assert.Equal("car_shop_mobile", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void map_shop_cam_warns_when_money_is_short_and_changes_map_only_when_it_may()
    {
        map_shop_cam shop = Shop();
        // Buying snow at 5000 with 1000 shows the warning and changes neither the money nor the
        // stored flag.
        Click(100); // left of the first: the last
        shop.shop_buttons();
        Assert.True(shop.i == 2 && shop.warning_ui.activeSelf);
        Assert.Equal((1000f, 0), (PlayerPrefs.GetFloat("all_player_money"), PlayerPrefs.GetInt("2_map_purchased")));
        shop.btn_desactivator();
        EventSystem.pointerOverUI = true;
        // A click over UI is ignored, so i is still 2.
        Click(800);
        EventSystem.pointerOverUI = false;
        Click(800, 0.1f);
        Click(800, 0.1f); // still gliding
        // The first 0.1 s click wraps i from 2 to 0; the second comes mid-glide and is ignored, or
        // i would be 1.
        Assert.True(shop.i == 0 && !shop.warning_ui.activeSelf);
        // Lets the glide end before the play button is pressed.
        Run(5f);
        PlayerPrefs.SetInt("play_times", 3);
        Play(shop, "loading", "desert");
    }

    [Fact]
    public void menu_music_plays_once_across_menus_and_ends_past_scene_seven()
    {
        AudioSource last = null;
        for (int i = 0; i < 9; i++)
        {
            SceneManager.buildList.Add("scene_" + i);
            SceneManager.layouts["scene_" + i] = () =>
            {
                GameObject music = Make("music");
                music.SetActive(false);
                last = music.AddComponent<AudioSource>();
                // The object is built inactive and switched on only once both components are in
                // place.
                music.AddComponent<menu_music>();
                music.SetActive(true);
            };
        }
        SceneManager.layouts["scene_0"]();
        AudioSource first = last;
        SceneManager.LoadScene(1);
        Engine.Step(0.05f);
        // After loading scene 1 the first source survives and keeps playing, while scene 1's own
        // stays silent.
        Assert.True(first != null && first.isPlaying && !last.isPlaying);
        SceneManager.LoadScene(8);
        // Past scene seven both the surviving source and scene 8's are gone.
        Run(0.1f);
        Assert.True(first == null && last == null);
        SceneManager.LoadScene(2);
        Engine.Step(0.05f);
        // In scene 2 the newly laid source plays, since none survives to play instead.
        Assert.True(last.isPlaying);
    }

    [Fact]
    public void mini_map_zooms_out_while_up_is_held_and_in_otherwise_within_its_bounds()
    {
        var map = Make("minimap").AddComponent<Camera>().gameObject.AddComponent<mini_map>();
        map.update_view_rate = 5;
        map.min_view = 40;
        map.max_view = 80;
        string seen = "";
        foreach (float seconds in new[] { 0.15f, 1f, -0.1f, -1f })
        {
            if (seconds > 0) Input.held.Add(KeyCode.UpArrow);
            else Input.held.Clear();
            Run(System.Math.Abs(seconds));
            seen += map.GetComponent<Camera>().fieldOfView + " ";
        }
        // Held for 0.15 s, three steps of 5 take 60 to 75; then it stops at max_view 80; two
        // released steps give 70; then it stops at min_view 40.
        Assert.Equal("75 80 70 40 ", seen);
    }

    [Fact]
    public void multi_purpose_btn_pauses_resumes_loads_links_and_quits()
    {
        SceneManager.buildList.AddRange(new[] { "menu", "loading", "garage" });
        var btn = Make("buttons").AddComponent<multi_purpose_btn>();
        btn.gameObject.AddComponent<AudioSource>();
        GameObject[] canvases = { btn.in_gamee_canvas = Make("in_game"), btn.pause_canvas = Make("pause"), btn.start_canvas = Make("start") };
        // Keeps the buttons alive through the scene loads below.
        Object.DontDestroyOnLoad(btn.gameObject);
        Engine.Step(0.05f);
        string seen = "";
        foreach (int audio in new[] { 0, 1 })
        {
            PlayerPrefs.SetInt("audio", audio);
            btn.pause();
            seen += On(canvases) + AudioListener.volume + " " + Time.timeScale + " ";
            btn.resume();
            seen += On(canvases) + AudioListener.volume + " " + Time.timeScale + ", ";
        }
        // Pausing shows pause and start, mutes and sets timeScale 0; resuming shows in_game and
        // start, sets volume to the audio pref and timeScale to 1.5.
        Assert.Equal("pausestart 0 0 in_gamestart 0 1.5, pausestart 0 0 in_gamestart 1 1.5, ", seen);
        Assert.True(btn.GetComponent<AudioSource>().isPlaying);
        Run(6.6f); // just under 10 s of game time at 1.5
        Assert.True(btn.start_canvas.activeSelf);
        // Game time was 0.05 + 132 × 0.075 = 9.95 s and is now 10.1 s, so the start canvas turns
        // off.
        Run(0.1f);
        Assert.False(btn.start_canvas.activeSelf);
        foreach (System.Action press in new System.Action[] { () => btn.scene_loader("garage"), btn.retry, btn.home })
        {
            press();
            Engine.Step(0.05f);
            seen += SceneManager.GetActiveScene().name + " ";
        }
        // EndsWith because seen still holds the canvas states written above.
        Assert.EndsWith("garage loading menu ", seen);
        btn.link("https://example.org/game");
        btn.exit();
        Assert.True(Application.opened.Single() == "https://example.org/game" && Application.quit);
        btn.pause();
        Object.Destroy(btn.gameObject);
        Engine.Step(0.05f);
        // Destroying the buttons while paused puts the volume back to 1.
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void obj_rot_turns_about_the_chosen_axis()
    {
        var rot = Make("windmill").AddComponent<obj_rot>();
        rot.up_rotation = true;
        rot.speed = 90;
        Run(1f);
        // 90 degrees a second for 1 s turns forward from +z to +x.
        Assert.Equal(1f, rot.transform.forward.x, 3);
    }

    [Fact]
    public void player_cams_show_the_held_view_in_place_of_the_main_camera()
    {
        var cams = Make("car").AddComponent<player_cams>();
        GameObject[] all = { Make("main", tag: "MainCamera"), cams.back_cam = Make("back"), cams.left_cam = Make("left"), cams.right_cam = Make("right") };
        string seen = "";
        foreach (KeyCode key in new[] { KeyCode.Alpha8, KeyCode.Keypad4, KeyCode.Alpha6 })
        {
            // The step with no key held lets the last view end before the next key goes down.
            Engine.Step(0.05f);
            Input.held.Add(key);
            Engine.Step(0.05f);
            seen += On(all);
            Input.held.Clear();
        }
        Engine.Step(0.05f);
        Assert.Equal("back left right main ", seen + On(all));
    }
}
