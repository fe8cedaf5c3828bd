// The start: lays out one level in code with the game's scripts and runs it through the engine stand-in,
// printing once a game second what the scripts did.
using System;
using System.Collections.Generic;
using System.Linq;
using money_namespace;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged", Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, 0, z);
        g.transform.parent = parent;
        return g;
    }

    static T Add<T>(this GameObject g) where T : Component, new() => g.AddComponent<T>();

    static void Main()
    {
        Engine.Reset();

        // the player's car, driving along z, with its camera views
        GameObject car = Make("car", tag: "Player");
        car.Add<Collider>().radius = 1;
        car.Add<Rigidbody>().mass = 30000;
        car.Add<EVP.VehicleController>();
        Turbo_manager turbo = car.Add<Turbo_manager>();
        car.Add<busted_wrecked_manager>().armor_img = Make("armour").Add<Image>();
        player_auto_gun gun = car.Add<player_auto_gun>();
        gun.bullet = Engine.Prefab("bullet").Add<Rigidbody>();
        gun.bullet.useGravity = false;
        gun.bullet.gameObject.tag = "Bullet";
        gun.bullet.gameObject.Add<Collider>().radius = 0.1f;
        player_cams cams = car.Add<player_cams>();
        foreach (string view in new[] { "back_cam", "left_cam", "right_cam" }) Make(view, parent: car.transform).Add<Camera>();
        (cams.back_cam, cams.left_cam, cams.right_cam) = (car.transform.GetChild(0).gameObject, car.transform.GetChild(1).gameObject, car.transform.GetChild(2).gameObject);

        GameObject main_cam = Make("main_cam", 0, -10, "MainCamera");
        main_cam.Add<Camera>();
        main_cam.Add<Reaktion.JitterMotion>().enabled = false;
        main_cam.Add<mobile_input_manager>();

        // the chase group: a police car beside the road, in the gun's reach once the chase is on
        GameObject chase = Make("chase_group");
        GameObject police = Make("police", 20, 60, "Police", chase.transform);
        MOVER police_health = police.Add<MOVER>();
        police.Add<Collider>().radius = 1;
        police.Add<Rigidbody>().mass = 30000;
        chase.SetActive(false);

        // a mine on the car's way, under a group inside a group, with its blast
        GameObject mine = Make("mine", 2, 125, "mines", Make("minefield", 2, 125, parent: Make("world").transform).transform);
        mine.Add<Collider>();
        mine.Add<AudioSource>();
        GameObject blast = Make("blast", 2, 125, parent: mine.transform);
        blast.SetActive(false);
        (mine.Add<mines>().ground_texture = Engine.Prefab("ground_texture")).Add<SpriteRenderer>();

        // the money manager, and the level's waypoints, compass and chase group
        money money_script = Make("money_manager").Add<money>();
        Text money_text = (money_script.money_canvas = Make("money_canvas")).Add<Text>();
        money_text.text = "00000000 $";
        chase_stars stars = (money_script.stars_manager = Make("stars")).Add<chase_stars>();
        levels_gameplay level = Make("level").Add<levels_gameplay>();
        level.wayPoints = new[] { Make("point_1", 0, 40, "bonus"), Make("point_2", 0, 100, "police_car"), Make("point_3", 0, 170) };
        level.wayPoints[1].SetActive(false);
        level.wayPoints[2].SetActive(false);
        level.distance = 8;
        level.bousole = Make("compass", parent: car.transform);
        level.chase_group = chase;
        level.money_manager = money_script.gameObject;

        // scripted touches (frame: phase, x): nitro in the middle from 1 s to 2 s, a short swerve right then left at 5.5 s
        var touches = new Dictionary<int, (TouchPhase, float)>
        {
            [10] = (TouchPhase.Began, 450), [20] = (TouchPhase.Ended, 450),
            [55] = (TouchPhase.Began, 800), [58] = (TouchPhase.Ended, 800), [59] = (TouchPhase.Began, 100), [62] = (TouchPhase.Ended, 100),
        };
        var shots = new HashSet<Collider>();
        string events = "";
        for (int frame = 1; frame <= 120; frame++)
        {
            if (touches.TryGetValue(frame, out var touch)) Input.touches = new[] { new Touch { phase = touch.Item1, position = new Vector2(touch.Item2, 300) } };
            int point = level == null ? -1 : level.currentPoint;
            bool blasted = blast.activeSelf;
            Engine.Step(0.1f);
            shots.UnionWith(Physics.OverlapSphere(car.transform.position, 1000).Where(c => c.tag == "Bullet"));
            if (level == null && point >= 0) events += " | last waypoint reached, level over";
            else if (level != null && level.currentPoint != point) events += $" | waypoint {point + 1} reached";
            if (!blasted && blast.activeSelf) events += " | mine went off";
            if (frame % 10 != 0) continue;
            Console.WriteLine($"{frame / 10,2} s  car {car.transform.position} at {turbo.car_speed:0.0} m/s  money {money_text.text} stars {stars.penality}"
                + $"  police health {police_health.current_health}  shots {shots.Count}{events}");
            events = "";
        }
    }
}
