using System.Linq;
using money_namespace;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Scene
{
    [Fact]
    public void explosive_pushes_bodies_in_its_radius_and_switches_their_agents_off()
    {
        var barrel = Make("barrel").AddComponent<explosive>();
        barrel.gameObject.AddComponent<Collider>();
        barrel.expl_power = 1000;
        barrel.expl_radius = 10;
        // The near body is 3 from the barrel, inside the radius of 10. The edge body at 10.3 is
        // still caught by the sphere, as the assertion below shows, but it gets no push. The far
        // body at 30 is out of reach.
        Rigidbody near = Body("police", 3, 0), edge = Body("edge", 10.3f, 0), far = Body("far", 30, 0);
        NavMeshAgent near_agent = near.gameObject.AddComponent<NavMeshAgent>(), edge_agent = edge.gameObject.AddComponent<NavMeshAgent>();
        Rigidbody truck = Make("truck", 0, 3).AddComponent<Rigidbody>(); // its collider on a child
        Make("cab", 0, 3, parent: truck.transform).AddComponent<Collider>();
        Body("car", 0, 0.9f, "Player");
        Engine.Step(0.05f);
        // The barrel sits at the origin, so the near body, on +x, is pushed along +x. The truck,
        // on +z, is pushed along +z, and only through the collider on its child.
        Assert.True(near.velocity.x > 10 && !near_agent.enabled && truck.velocity.z > 10);
        near.velocity = new Vector3(); // at rest again
        Engine.Step(0.05f);
        // Once the body is at rest, its agent is switched back on one step later.
        Assert.True(near_agent.enabled);
        Assert.True(edge.IsSleeping() && edge_agent.enabled); // in the sphere, but not pushed: at rest
        Assert.Equal(0, far.velocity.x);
    }

    [Fact]
    public void expolder_blasts_three_times_four_seconds_apart_and_wrecks_what_it_hits()
    {
        mines mine = Mine(60, 0);
        MOVER police = Make("police", 0.5f, 0, "Police").AddComponent<MOVER>(), tank = Make("tank", -0.5f, 0, "tank").AddComponent<MOVER>();
        var armour = Make("player", 0, 0.5f, "Player").AddComponent<busted_wrecked_manager>();
        armour.armor_img = Make("armour").AddComponent<Image>();
        foreach (var hit in new Component[] { police, tank, armour }) hit.gameObject.AddComponent<Collider>();
        GameObject traffic = Make("traffic", -50, 0);
        Rigidbody traffic_body = traffic.AddComponent<Rigidbody>();
        // The only collider on the traffic object sits two levels below its Rigidbody, so any push
        // has to reach the body up through the collider's parents.
        Make("wheel", -50, 0, "traffic_car", Make("frame", -50, 0, parent: traffic.transform).transform).AddComponent<Collider>();
        Engine.Step(0.05f);
        Rigidbody missile = Body("missile", 0, 0);
        missile.gameObject.AddComponent<expolder>();
        string blasts = "";
        // Each pass reads the traffic body before stepping, so a negative x velocity records that
        // a blast reached it since the last reading. The expected string has no "and itself", so
        // the missile is never pushed by its own blasts.
        for (int frame = 0; frame <= 240; frame++)
        {
            if (traffic_body.velocity.x < 0) blasts += frame + (missile.velocity.magnitude > 0 ? " and itself, " : ", ");
            traffic_body.velocity = missile.velocity = new Vector3(); // the mine pushes them too
            traffic.transform.position = new Vector3(-50, 0, 0);
            missile.transform.position = new Vector3();
            Engine.Step(0.05f);
        }
        Assert.Equal("0, 80, 160, ", blasts); // 4 s apart
        Assert.True(mine.transform.GetChild(0).gameObject.activeSelf); // set off
        // All three hits end at zero: police health, tank health and the fill of the player's
        // armour bar.
        Assert.Equal((0f, 0f, 0f), (police.current_health, tank.current_health, armour.armor_img.fillAmount));
    }

    [Fact]
    public void get_the_car_chases_only_a_near_slow_player_and_goes_on_touching_it()
    {
        var player = Body("player", 0, 0, "Player").gameObject.AddComponent<Turbo_manager>();
        Rigidbody near = Body("police", 10, 0, "Police"), far = Body("far", 0, 30);
        foreach (Rigidbody police in new[] { near, far })
        {
            police.gameObject.AddComponent<NavMeshAgent>().speed = 5;
            police.gameObject.AddComponent<get_the_car>();
        }
        Run(0.5f);
        // 7.75 is 10 less 5 × 0.45, so nothing moves in the first 0.05 s of the half second.
        Assert.Equal(7.75f, near.transform.position.x, 2); // from the second frame on, at 5 a second
        Run(2f);
        // By then the near car is gone, and the far one, 30 away, has not moved.
        Assert.True(near == null && far.transform.position.z == 30);
        Rigidbody car = player.GetComponent<Rigidbody>();
        car.isKinematic = true;
        // A player moving at 15 a second is not chased, so the late car stays at x 10.
        car.velocity = new Vector3(0, 0, 15);
        Rigidbody late = Body("late", 10, 0);
        late.gameObject.AddComponent<NavMeshAgent>().speed = 5;
        late.gameObject.AddComponent<get_the_car>();
        Run(1f);
        Assert.Equal(10f, late.transform.position.x);
        car.velocity = new Vector3(); // slows down
        Run(0.5f);
        // Once the player has stopped, it is chased again: at 5 a second, the late car gets below
        // x 9 within half a second.
        Assert.True(late.transform.position.x < 9);
    }

    [Fact]
    public void helicopter_ai_follows_the_player_at_ground_level_and_falls_when_shot()
    {
        Make("player", 20, 30, "Player");
        Rigidbody heli = Body("helicopter", 0, 0);
        heli.isKinematic = true;
        var agent = heli.gameObject.AddComponent<NavMeshAgent>();
        agent.speed = 100;
        heli.transform.position = new Vector3(0, 10, 0);
        heli.gameObject.AddComponent<helicopter_ai>().stopping_dist = 5;
        Run(1f);
        // The helicopter comes down from y 10 to ground level and stops short of the player at
        // (20, 0, 30).
        Assert.Equal("(15.0, 0.0, 25.0)", heli.transform.position.ToString());
        agent.speed = 0;
        // Speed 0 keeps it over the same spot, and it is lifted back to y 10, so a later y of 0
        // can only come from the fall after the hit.
        heli.transform.position = new Vector3(15, 10, 25);
        Make("bullet", 15, 25, "Bullet").AddComponent<Collider>().transform.position = heli.transform.position;
        Run(2f);
        Assert.True(!agent.enabled && heli.transform.position.y == 0); // fell to the ground
    }

    [Fact]
    public void helicopter_ai_phy_turns_and_flies_to_a_far_player_but_only_turns_near_it()
    {
        Make("player", 100, 0, "Player");
        Rigidbody far = Body("far", 0, 0), near = Body("near", 80, 0);
        foreach (Rigidbody heli in new[] { far, near })
        {
            heli.useGravity = false;
            var ai = heli.gameObject.AddComponent<helicopter_ai_phy>();
            ai.speed = 1;
            ai.rotation_speed = 5;
        }
        Run(1f);
        // The far helicopter, 100 from the player, gains speed along x. The near one, 20 away,
        // gets no velocity at all, yet both end up facing +x.
        Assert.True(far.velocity.x > 4 && near.velocity.magnitude == 0);
        Assert.True(near.transform.forward.x > 0.99f && far.transform.forward.x > 0.99f);
    }

    /// <summary>
    /// Builds a money manager with a canvas and a star counter. It returns the Text placed under
    /// the canvas, from which the tests read the balance.
    /// </summary>
    static Text Money()
    {
        var manager = Make("money").AddComponent<money>();
        manager.money_canvas = Make("canvas");
        (manager.stars_manager = Make("stars")).AddComponent<chase_stars>();
        return Make("text", parent: manager.money_canvas.transform).AddComponent<Text>();
    }

    [Fact]
    public void levels_gameplay_pays_each_waypoint_in_turn_then_ends_the_level()
    {
        Transform player = Make("player", tag: "Player").transform;
        Text text = Money();
        var level = Make("level").AddComponent<levels_gameplay>();
        // The player is tagged Player, so the first active Untagged object is the money manager
        // that Money made.
        level.money_manager = GameObject.FindGameObjectWithTag("Untagged");
        level.bousole = Make("compass");
        (level.chase_group = Make("chase")).SetActive(false);
        GameObject[] points = level.wayPoints = new[] { Make("bonus_point", 50, 0, "bonus"), Make("last_point", 0, -50) };
        points[1].SetActive(false);
        level.distance = 5;
        Engine.Step(0.05f);
        // The compass points along +x, at the bonus point at (50, 0, 0).
        Assert.Equal(1f, level.bousole.transform.forward.x, 3);
        // This is 2 from the bonus point, inside the distance of 5.
        player.position = new Vector3(48, 0, 0);
        Run(0.1f);
        // Reaching the bonus point pays 200, switches the chase group on, destroys the point and
        // shows the next one.
        Assert.True(text.text == "00000200 $" && level.chase_group.activeSelf && points[0] == null && points[1].activeSelf);
        // With the bonus point gone, the compass turns toward the last point at (0, 0, -50).
        Assert.Equal(-1f, level.bousole.transform.forward.z, 3);
        player.position = new Vector3(0, 0, -48);
        Run(0.1f);
        // level == null uses the overloaded operator, which is true once the component is
        // destroyed. Its fields stay readable, so the compass can still be checked.
        Assert.True(points[1] == null && level == null && !level.bousole.activeSelf && money.current_money == 200);
    }

    [Fact]
    public void mines_blow_up_once_under_the_player_then_leave_a_ground_mark()
    {
        mines mine = Mine(0, 0.9f);
        Body("player", 0, 0, "Player");
        Rigidbody police = Body("police", 0, 40, "Police");
        Engine.Step(0.05f);
        var shake = Camera.main.GetComponent<Reaktion.JitterMotion>();
        // One blast pushes the police car 40 away, starts the camera shake and the sound, and
        // shows the blast child.
        Assert.True(police.velocity.z > 0 && shake.enabled && mine.GetComponent<AudioSource>().isPlaying && mine.transform.GetChild(0).gameObject.activeSelf);
        police.velocity = new Vector3();
        police.transform.position = new Vector3(0, 0, 1.5f); // a touch during the blast
        Run(1.5f);
        // Moving the police car in during the blast sets nothing off again. After 1.5 s the mine
        // is hidden, and the shake and the sound have stopped.
        Assert.False(police.velocity.z > 0 || mine.gameObject.activeSelf || shake.enabled || mine.GetComponent<AudioSource>().isPlaying);
        // mine.transform.parent.parent is the group above the mine's own group. The mark is its
        // second child, a clone of ground_texture carrying the (Clone) suffix that the stub's
        // Instantiate adds.
        Transform mark = mine.transform.parent.parent.GetChild(1);
        Assert.Equal(("ground_texture(Clone)", "(0.0, 1.0, 0.9)"), (mark.name, mark.position.ToString()));
    }

    [Fact]
    public void mines_far_from_the_player_do_not_shake()
    {
        mines mine = Mine(0, 0);
        // The player is 60 away while a tank sets the mine off, so it blows up with no shake and
        // no sound.
        Make("player", 0, 60, "Player");
        Make("tank", 0, 0.9f, "tank").AddComponent<Collider>();
        Engine.Step(0.05f);
        Assert.True(mine.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Camera.main.GetComponent<Reaktion.JitterMotion>().enabled || mine.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void mobile_input_manager_steers_reverses_and_nitros_by_the_part_touched()
    {
        Rigidbody car = Body("car", 0, 0, "Player");
        var vc = car.gameObject.AddComponent<EVP.VehicleController>();
        var turbo = car.gameObject.AddComponent<Turbo_manager>();
        Make("input").AddComponent<mobile_input_manager>();
        string seen = "";
        // Screen.width is 900 in the stub, so x 100 falls in the left part, 450 in the middle and
        // 800 in the right. The fourth entry holds both sides at once.
        foreach (var (phase, xs) in new[] { (TouchPhase.Began, new[] { 800f }), (TouchPhase.Ended, new[] { 800f }), (TouchPhase.Began, new[] { 100f }),
                     (TouchPhase.Began, new[] { 800f }), (TouchPhase.Ended, new[] { 800f, 100f }), (TouchPhase.Began, new[] { 450f }), (TouchPhase.Ended, new[] { 450f }) })
        {
            Input.touches = xs.Select(x => new Touch { phase = phase, position = new Vector2(x, 100) }).ToArray();
            Run(0.1f); // the touch's frame, then one for the car to answer
            seen += $"{vc.steerInput} {vc.throttleInput} {turbo.car_speed:0}, ";
        }
        // right, off, left, both: reverse, off, nitro on, nitro off
        Assert.Equal("1 0.8 16, 0 0.8 16, -1 0.8 16, 0 -1 20, 0 0.8 16, 0 0.8 21, 0 0.8 16, ", seen);
    }

    /// <summary>
    /// Collects the Bullet-tagged colliders within 10000 of the origin.
    /// </summary>
    static Collider[] Bullets() => Physics.OverlapSphere(new Vector3(), 10000).Where(c => c.tag == "Bullet").ToArray();

    [Fact]
    public void player_auto_gun_fires_ten_times_a_second_at_the_nearest_target_in_range()
    {
        var gun = Make("car").AddComponent<player_auto_gun>();
        gun.bullet = Engine.Prefab("bullet").AddComponent<Rigidbody>();
        gun.bullet.useGravity = false;
        gun.bullet.gameObject.tag = "Bullet";
        gun.bullet.gameObject.AddComponent<Collider>();
        // At 60 and 70, both targets are out of range, and the traffic car 5 away is tagged
        // neither Police nor tank. So the first half second fires nothing.
        Transform police = Make("police", 60, 0, "Police").transform, tank = Make("tank", 0, 70, "tank").transform;
        foreach (Transform target in new[] { police, tank, Make("traffic", 0, -5).transform }) target.gameObject.AddComponent<Collider>();
        Run(0.5f);
        Assert.Empty(Bullets());
        // Moved to 10 and 20, both targets are in range, and the police car is the nearer one.
        police.position = new Vector3(10, 0, 0);
        tank.position = new Vector3(0, 0, 20);
        Run(1f);
        // Ten shots a second for one second gives ten bullets.
        Assert.Equal(10, Bullets().Length);
        // The first bullet flies at 50 a second straight along +x, toward the police car.
        Assert.Equal("(50.0, 0.0, 0.0)", Bullets()[0].attachedRigidbody.velocity.ToString());
        Time.timeScale = 0; // paused
        Run(1f);
        // With a time scale of 0, no bullet is added.
        Assert.Equal(10, Bullets().Length);
        Time.timeScale = 1;
        gun.enabled = false;
        Run(3f);
        // With the gun off, no bullets are added, and the ten fired earlier are gone within 3 s.
        Assert.Empty(Bullets());
    }

    [Fact]
    public void money_pays_bonuses_and_police_cars_with_a_star()
    {
        Text text = Money();
        Engine.Step(0.05f);
        money.transactions("bonus");
        money.transactions("police_car");
        // A bonus pays 200, as in the waypoint test, so the police car pays 25: 200 + 25 = 225,
        // padded to eight digits.
        Assert.Equal("00000225 $", text.text);
        // The police car also adds one chase star.
        Assert.Equal(1, GameObject.FindGameObjectWithTag("Untagged").GetComponent<money>().stars_manager.GetComponent<chase_stars>().penality);
    }
}
