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
        var barrel = Make("barrel", new Vector3(), "barrel").AddComponent<explosive>();
        barrel.gameObject.AddComponent<Collider>();
        barrel.expl_power = 1000;
        barrel.expl_radius = 10;
        Rigidbody near = Body("police", new Vector3(3, 0, 0)), edge = Body("edge", new Vector3(10.3f, 0, 0)), far = Body("far", new Vector3(30, 0, 0));
        NavMeshAgent near_agent = near.gameObject.AddComponent<NavMeshAgent>(), edge_agent = edge.gameObject.AddComponent<NavMeshAgent>();
        Body("car", new Vector3(0, 0, 0.9f), "Player");
        Engine.Step(0.05f);
        Assert.True(near.velocity.x > 10);
        Assert.False(near_agent.enabled);
        Assert.True(edge.IsSleeping() && edge_agent.enabled); // touched by the sphere, but not pushed: at rest
        Assert.Equal(0, far.velocity.x);
    }

    [Fact]
    public void expolder_blasts_three_times_four_seconds_apart_and_sets_off_mines()
    {
        mines mine = Mine(new Vector3(60, 0, 0));
        Make("player", new Vector3(0, 0, -200), "Player");
        GameObject traffic = Make("traffic", new Vector3(-50, 0, 0));
        Rigidbody traffic_body = traffic.AddComponent<Rigidbody>();
        traffic_body.useGravity = false;
        Make("wheel", traffic.transform.position, "traffic_car", Make("frame", traffic.transform.position, parent: traffic.transform).transform).AddComponent<Collider>();
        Engine.Step(0.05f);
        Rigidbody missile = Body("missile", new Vector3());
        missile.useGravity = false;
        missile.gameObject.AddComponent<expolder>();
        int blasts = 0;
        for (int frame = 0; frame < 240; frame++)
        {
            if (traffic_body.velocity.x < 0)
            {
                blasts++;
                Assert.Equal(0, missile.velocity.magnitude); // not pushed by itself
            }
            traffic_body.velocity = missile.velocity = new Vector3(); // the mine pushes the missile too
            traffic.transform.position = new Vector3(-50, 0, 0);
            missile.transform.position = new Vector3();
            if (frame == 79) Assert.Equal(1, blasts); // nothing between the blasts
            Engine.Step(0.05f);
        }
        Assert.Equal(3, blasts);
        Assert.True(mine.transform.GetChild(0).gameObject.activeSelf); // its blast
    }

    [Fact]
    public void expolder_wrecks_police_and_tanks_and_empties_the_players_armour()
    {
        MOVER police = Make("police", new Vector3(0.5f, 0, 0), "Police").AddComponent<MOVER>();
        MOVER tank = Make("tank", new Vector3(-0.5f, 0, 0), "tank").AddComponent<MOVER>();
        var armour = Make("player", new Vector3(0, 0, 0.5f), "Player").AddComponent<busted_wrecked_manager>();
        foreach (var hit in new Component[] { police, tank, armour }) hit.gameObject.AddComponent<Collider>();
        armour.armor_img = Make("armour", new Vector3()).AddComponent<Image>();
        Make("missile", new Vector3()).AddComponent<Collider>().gameObject.AddComponent<expolder>();
        Engine.Step(0.05f);
        Assert.Equal(0f, police.current_health);
        Assert.Equal(0f, tank.current_health);
        Assert.Equal(0f, armour.armor_img.fillAmount);
    }

    static get_the_car Chaser(Vector3 position)
    {
        Rigidbody police = Body("police", position, "Police");
        police.gameObject.AddComponent<NavMeshAgent>().speed = 5;
        return police.gameObject.AddComponent<get_the_car>();
    }

    [Fact]
    public void get_the_car_chases_a_near_slow_player_and_goes_on_touching_it()
    {
        Body("player", new Vector3(), "Player").gameObject.AddComponent<Turbo_manager>();
        get_the_car police = Chaser(new Vector3(10, 0, 0));
        Run(0.5f);
        Assert.Equal(7.75f, police.transform.position.x, 2); // from the second frame on, at 5 a second
        Run(2f);
        Assert.True(police == null);
    }

    [Fact]
    public void get_the_car_leaves_a_far_or_fast_player()
    {
        Body("player", new Vector3(), "Player").gameObject.AddComponent<Turbo_manager>().car_speed = 15;
        get_the_car near = Chaser(new Vector3(10, 0, 0)), far = Chaser(new Vector3(0, 0, 30));
        Run(1f);
        Assert.Equal(10f, near.transform.position.x);
        Assert.Equal(30f, far.transform.position.z);
    }

    [Fact]
    public void helicopter_ai_follows_the_player_at_ground_level_and_falls_when_shot()
    {
        Make("player", new Vector3(20, 0, 30), "Player");
        Rigidbody heli = Body("helicopter", new Vector3(0, 10, 0));
        heli.isKinematic = true;
        var agent = heli.gameObject.AddComponent<NavMeshAgent>();
        agent.speed = 100;
        heli.gameObject.AddComponent<helicopter_ai>().stopping_dist = 5;
        Run(1f);
        Assert.Equal("(15.0, 0.0, 25.0)", heli.transform.position.ToString());
        agent.speed = 0;
        heli.transform.position = new Vector3(15, 10, 25);
        Make("bullet", heli.transform.position, "Bullet").AddComponent<Collider>();
        Run(2f);
        Assert.False(agent.enabled);
        Assert.Equal("(15.0, 0.0, 25.0)", heli.transform.position.ToString()); // fell to the ground
    }

    [Fact]
    public void helicopter_ai_phy_turns_and_flies_to_a_far_player_but_only_turns_near_it()
    {
        Make("player", new Vector3(100, 0, 0), "Player");
        Rigidbody far = Body("far", new Vector3()), near = Body("near", new Vector3(80, 0, 0));
        foreach (Rigidbody heli in new[] { far, near })
        {
            heli.useGravity = false;
            var ai = heli.gameObject.AddComponent<helicopter_ai_phy>();
            ai.speed = 1;
            ai.rotation_speed = 5;
        }
        Run(1f);
        Assert.True(far.velocity.x > 4);
        Assert.Equal(0f, near.velocity.magnitude);
        Assert.True(near.transform.forward.x > 0.99f && far.transform.forward.x > 0.99f);
    }

    [Fact]
    public void levels_gameplay_pays_each_waypoint_in_turn_then_ends_the_level()
    {
        Transform player = Make("player", new Vector3(), "Player").transform;
        var manager = Make("money", new Vector3()).AddComponent<money>();
        manager.money_canvas = Make("canvas", new Vector3());
        Text text = Make("text", new Vector3(), parent: manager.money_canvas.transform).AddComponent<Text>();
        manager.stars_manager = Make("stars", new Vector3());
        manager.stars_manager.AddComponent<chase_stars>();
        var level = Make("level", new Vector3()).AddComponent<levels_gameplay>();
        level.money_manager = manager.gameObject;
        level.bousole = Make("compass", new Vector3());
        level.chase_group = Make("chase", new Vector3());
        level.chase_group.SetActive(false);
        level.wayPoints = new[] { Make("bonus_point", new Vector3(50, 0, 0), "bonus"), Make("last_point", new Vector3(0, 0, -50)) };
        level.wayPoints[1].SetActive(false);
        level.distance = 5;
        GameObject[] points = level.wayPoints.ToArray();
        Engine.Step(0.05f);
        Assert.Equal(1f, level.bousole.transform.forward.x, 3);
        player.position = new Vector3(48, 0, 0);
        Run(0.1f);
        Assert.Equal("00000200 $", text.text);
        Assert.True(level.chase_group.activeSelf && points[0] == null && points[1].activeSelf);
        Assert.Equal(-1f, level.bousole.transform.forward.z, 3);
        player.position = new Vector3(0, 0, -48);
        Run(0.1f);
        Assert.True(points[1] == null && level == null && !level.bousole.activeSelf);
        Assert.Equal(200, money.current_money);
    }

    [Fact]
    public void mines_blow_up_under_the_player_then_leave_a_ground_mark()
    {
        mines mine = Mine(new Vector3(0, 0, 0.9f));
        Body("player", new Vector3(), "Player");
        Rigidbody police = Body("police", new Vector3(0, 0, 40), "Police");
        Engine.Step(0.05f);
        var shake = Camera.main.GetComponent<Reaktion.JitterMotion>();
        Assert.True(police.velocity.z > 0 && shake.enabled && mine.GetComponent<AudioSource>().isPlaying);
        Assert.True(mine.transform.GetChild(0).gameObject.activeSelf);
        Run(1.5f);
        Assert.False(mine.gameObject.activeSelf || shake.enabled || mine.GetComponent<AudioSource>().isPlaying);
        Transform group = mine.transform.parent.parent;
        Assert.Equal("ground_texture(Clone)", group.GetChild(1).name);
        Assert.Equal("(0.0, 1.0, 0.9)", group.GetChild(1).position.ToString());
    }

    [Fact]
    public void mines_far_from_the_player_do_not_shake_and_go_off_once()
    {
        mines mine = Mine(new Vector3());
        Make("player", new Vector3(0, 0, 60), "Player");
        Rigidbody police = Body("police", new Vector3(0, 0, 0.9f), "Police");
        police.isKinematic = true;
        Rigidbody tank = Body("tank", new Vector3(0, 0, 5), "tank");
        Engine.Step(0.05f);
        Assert.True(mine.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Camera.main.GetComponent<Reaktion.JitterMotion>().enabled || mine.GetComponent<AudioSource>().isPlaying);
        tank.velocity = new Vector3();
        tank.transform.position = new Vector3(0, 0, 0.9f); // during the blast
        Run(2f);
        Assert.Equal(0f, tank.velocity.z);
        Assert.Throws<System.ArgumentOutOfRangeException>(() => mine.transform.parent.parent.GetChild(2)); // one ground mark only
    }

    [Fact]
    public void mobile_input_manager_steers_by_the_side_touched()
    {
        Rigidbody car = Body("car", new Vector3(), "Player");
        var vc = car.gameObject.AddComponent<EVP.VehicleController>();
        car.gameObject.AddComponent<Turbo_manager>();
        Make("input", new Vector3()).AddComponent<mobile_input_manager>();
        Touch(TouchPhase.Began, 800);
        Assert.Equal((1f, 0.8f), (vc.steerInput, vc.throttleInput));
        Touch(TouchPhase.Ended, 800);
        Assert.Equal(0f, vc.steerInput);
        Touch(TouchPhase.Began, 100);
        Assert.Equal(-1f, vc.steerInput);
        Assert.True(car.velocity.magnitude > 15);
    }

    static void Touch(TouchPhase phase, params float[] xs)
    {
        Input.touches = xs.Select(x => new Touch { phase = phase, position = new Vector2(x, 100) }).ToArray();
        Run(0.1f); // the touch's frame, then one for the car to answer
    }

    [Fact]
    public void mobile_input_manager_reverses_on_both_sides_and_nitros_in_the_middle()
    {
        Rigidbody car = Body("car", new Vector3(), "Player");
        var vc = car.gameObject.AddComponent<EVP.VehicleController>();
        var turbo = car.gameObject.AddComponent<Turbo_manager>();
        Make("input", new Vector3()).AddComponent<mobile_input_manager>();
        Touch(TouchPhase.Began, 800, 100);
        Assert.Equal((0f, -1f), (vc.steerInput, vc.throttleInput));
        Touch(TouchPhase.Ended, 800, 100);
        Assert.Equal(16f, turbo.car_speed, 2); // 0.8 of top speed
        Touch(TouchPhase.Began, 450);
        Assert.Equal(21f, turbo.car_speed, 2); // and the nitro's push
        Touch(TouchPhase.Ended, 450);
        Assert.Equal(16f, turbo.car_speed, 2);
    }

    [Fact]
    public void player_auto_gun_fires_ten_times_a_second_at_the_nearest_target()
    {
        var gun = Make("car", new Vector3()).AddComponent<player_auto_gun>();
        gun.bullet = Engine.Prefab("bullet").AddComponent<Rigidbody>();
        gun.bullet.useGravity = false;
        gun.bullet.gameObject.tag = "Bullet";
        gun.bullet.gameObject.AddComponent<Collider>();
        Make("police", new Vector3(10, 0, 0), "Police").AddComponent<Collider>();
        Make("tank", new Vector3(0, 0, 20), "tank").AddComponent<Collider>();
        Make("far", new Vector3(0, 0, -5), "traffic").AddComponent<Collider>();
        Run(1f);
        Collider[] bullets = Physics.OverlapSphere(new Vector3(), 10000).Where(c => c.tag == "Bullet").ToArray();
        Assert.Equal(10, bullets.Length);
        Assert.Equal("(500.0, 0.0, 0.0)", bullets[0].attachedRigidbody.velocity.ToString());
        gun.enabled = false;
        Run(3f);
        Assert.DoesNotContain(Physics.OverlapSphere(new Vector3(), 10000), c => c.tag == "Bullet");
    }

    [Fact]
    public void player_auto_gun_holds_fire_with_nothing_in_range()
    {
        var gun = Make("car", new Vector3()).AddComponent<player_auto_gun>();
        gun.bullet = Engine.Prefab("bullet").AddComponent<Rigidbody>();
        gun.bullet.gameObject.tag = "Bullet";
        Make("police", new Vector3(60, 0, 0), "Police").AddComponent<Collider>();
        Run(0.5f);
        Assert.Null(GameObject.FindGameObjectWithTag("Bullet"));
    }

    [Fact]
    public void money_pays_bonuses_and_police_cars_with_a_star()
    {
        var manager = Make("money", new Vector3()).AddComponent<money>();
        manager.money_canvas = Make("canvas", new Vector3());
        Text text = manager.money_canvas.AddComponent<Text>();
        var stars = (manager.stars_manager = Make("stars", new Vector3())).AddComponent<chase_stars>();
        Engine.Step(0.05f);
        money.transactions("bonus");
        money.transactions("police_car");
        Assert.Equal("00000225 $", text.text);
        Assert.Equal(1, stars.penality);
    }
}
