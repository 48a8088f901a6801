// The rules, branches and error paths that the jobs rest on.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void Swipes_are_read_by_their_angle_and_ignored_once_the_run_is_over()
    {
        Game();
        Host.Run("swipe right");
        Host.Run("wait 0.3");
        // A right swipe moves one lane to x 3 and a left swipe moves back to 0, each within 0.3 s;
        // up jumps above 3, and down after landing makes the collider 0.75 high.
        Assert.Equal(3f, At.x, 3);
        Host.Run("swipe left");
        Host.Run("wait 0.3");
        Assert.Equal(0f, At.x, 3);
        Host.Run("swipe up");
        Host.Run("wait 0.2");
        Assert.True(At.y > 3);
        Host.Run("wait 1");
        Host.Run("swipe down");
        Assert.Equal(0.75f, hero.GetComponent<BoxCollider>().size.y);

        MethodInfo angle = typeof(player).GetMethod("angle", BindingFlags.NonPublic | BindingFlags.Instance);
        bool Swipe(float x, float y, float min, float max, bool flag = false) =>
            (bool)angle.Invoke(hero.GetComponent<player>(), new object[] { new Vector2(400 + x, 400 + y), min, max, 0.5f, flag });
        // The point is offset from 400,400: (1, 1.01) lies just over 45 degrees and passes 45 to
        // 135, while (1, 0.9) lies just under and fails; (0, -1), at 270 degrees, passes 225 to
        // 315.
        Assert.True(Swipe(1, 1.01f, 45, 135));
        Assert.False(Swipe(1, 0.9f, 45, 135));
        Assert.True(Swipe(0, -1, 225, 315));
        // (0, 0.4) fails although its angle is within 45 to 135; it is the only case shorter than
        // the 0.5 passed.
        Assert.False(Swipe(0, 0.4f, 45, 135));
        // With the flag set the band is taken the other way: (1, -0.9), about 318 degrees, passes
        // 45 to 315, and (-1, 0), at 180, fails.
        Assert.True(Swipe(1, -0.9f, 45, 315, true));
        Assert.False(Swipe(-1, 0, 45, 315, true));

        control.input_gate = true;
        Host.Run("wait 1");
        Host.Run("swipe right");
        Host.Run("wait 0.3");
        // Once input_gate is set, a swipe no longer moves the player.
        Assert.Equal(0f, At.x, 3);
    }

    [Fact]
    public void A_lane_change_passes_a_pickup_and_a_damage_after_2_s_does_not_end_the_run()
    {
        Game();
        var coins = spawner.GetComponent<coinSpawn>();
        Put(coins.coin, -3, 1.6f, 0);
        Host.Run("key A");
        Host.Run("wait 0.3");
        Assert.Equal(-3f, At.x, 3);
        // Moving left onto the coin at x -3 does not count as damage.
        Assert.Equal(0, control.damaged);
        Host.Run("key A");
        Host.Run("wait 2.1");
        Host.Run("key A");
        // Hitting the left edge again 2.1 s after the first damage counts as damage 1, not a
        // second damage, so the run goes on at over 20.
        Assert.Equal(1, control.damaged);
        Host.Run("wait 0.5");
        Assert.True(control.HorizontalSpeed > 20);
    }

    [Fact]
    public void A_jump_needs_ground_within_1_or_a_prop_within_4_below()
    {
        Game();
        var body = hero.GetComponent<Rigidbody>();
        hero.transform.position = new Vector3(0, 2.5f, 0);
        Host.Run("key Space");
        // At 2.5 high with nothing under it, Space gives no jump and the body keeps falling; above
        // a platform at 5.5, it does jump.
        Assert.True(body.velocity.y < 0);
        Host.Run("wait 1");
        Put(spawner.platformLongOpen, 0, 2.05f, 0);
        hero.transform.position = new Vector3(0, 5.5f, 0);
        Host.Run("key Space");
        Assert.True(body.velocity.y > 0);
    }

    [Fact]
    public void Speed_stops_climbing_at_its_maximum()
    {
        Game();
        control.HorizontalSpeed = 39.8f;
        Host.Run("wait 1");
        // From 39.8, a second of climbing stops exactly at the cap of 40; set back to 30
        // afterwards, the speed stays at 30 for 2 s.
        Assert.Equal(40f, control.HorizontalSpeed);
        control.HorizontalSpeed = 30;
        Host.Run("wait 2");
        Assert.Equal(30f, control.HorizontalSpeed);
    }

    [Fact]
    public void The_collider_stretches_ahead_of_a_layer_8_piece_only()
    {
        Game();
        var box = hero.GetComponent<BoxCollider>();
        GameObject prop = Put(spawner.woodenProp, 0, 2.5f, 4.5f);
        Host.Frames(3);
        Assert.Equal(0.6f, box.size.z);
        Object.Destroy(prop);
        Put(spawner.rock, 0, 2, 4.5f);
        Host.Frames(1);
        // A wooden prop 4.5 ahead leaves the collider 0.6 deep, and a rock at the same spot
        // stretches it to 4.
        Assert.Equal(4f, box.size.z);
    }

    [Theory]
    [InlineData("platformLongOpen", 2.05f)]
    [InlineData("platformLongClosed", 2.05f)]
    [InlineData("platformLongEntry", 2.05f)]
    [InlineData("rock", 2f)]
    [InlineData("woodenProp", 2.5f)]
    [InlineData("disk", 4.5f)]
    public void Each_obstacle_hit_low_ends_the_run(string prefab, float height)
    {
        Game();
        Put((GameObject)typeof(spawnProps).GetField(prefab).GetValue(spawner), 0, height, 15);
        Host.Run("wait 1");
        // Each obstacle, put at x 0 and z 15 at its own height, must end the run within a second,
        // as input_gate shows.
        Assert.True(control.input_gate);
    }

    [Fact]
    public void A_platform_met_above_3_2_carries_the_player_but_its_roof_ends_the_run_at_any_height()
    {
        Game();
        Put(spawner.platformLongOpen, 0, 2.05f, 13);
        Host.Run("key Space");
        Host.Run("wait 0.8");
        // After jumping onto an open platform at z 13, the player rides it at 3.23 and the run
        // goes on.
        Assert.Equal(3.23f, At.y, 2);
        Assert.False(control.input_gate);
        Game();
        Put(spawner.platformLongClosed, 0, 2.05f, 10.1f);
        Host.Run("key Space");
        Host.Run("wait 0.3");
        Assert.True(control.input_gate);
        // A closed platform at z 10.1 ends the run within 0.3 s of a jump while the player is
        // above 3.2.
        Assert.True(At.y > 3.2f);
    }

    [Fact]
    public void A_second_damage_brings_the_gorilla_beside_the_player_once()
    {
        Game();
        Host.Run("key D");
        Host.Run("wait 0.3");
        Host.Run("key D");
        Put(spawner.rock, 3, 2, 7);
        Host.Run("key D");
        // gameOver is started again by hand after the second damage, and still only one gorilla
        // appears, at x 0 with its collider on.
        control.StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
        Host.Run("wait 0.5");
        GameObject gorilla = Assert.Single(GameObject.FindGameObjectsWithTag("gorilla"));
        Assert.Equal(0f, gorilla.transform.position.x, 3);
        Assert.True(gorilla.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void At_game_over_a_disk_leaves_a_blocked_path_and_makes_pickups_on_a_clear_one_triggers()
    {
        Game();
        GameObject blocked = Put(spawner.disk, -3, 4.5f, 60);
        Put(spawner.disk, -3, 4.5f, 30);
        GameObject clear = Put(spawner.disk, 3, 4.5f, 60);
        GameObject magnet = Put(spawner.magnet, 3, 2, 30);
        Host.Frames(1);
        control.StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
        // Of the two disks at x -3, the one at z 60 behind the one at z 30 stops detecting
        // collisions; the disk at x 3, with only a magnet before it, keeps them, and the magnet
        // becomes a trigger.
        Assert.False(blocked.GetComponent<Rigidbody>().detectCollisions);
        Assert.True(clear.GetComponent<Rigidbody>().detectCollisions);
        Assert.True(magnet.GetComponent<BoxCollider>().isTrigger);
    }
}
