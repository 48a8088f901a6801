// One short test for each job of the game, played as the example host plays it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test sets up through Host.Start or Game from the Play base and then advances play with
/// Host.Frames or Host.Run, so the expected numbers are values reached after that many frames or
/// seconds.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void Menu_idles_drifts_its_clouds_and_plays_or_quits()
    {
        Host.Start();
        Host.Frames(1);
        Assert.True(Object.FindObjectsOfType<menu_player>()[0].GetComponent<Animator>().bools["idle"]);
        Transform cloud = Object.FindObjectsOfType<menu_clouds>()[0].transform;
        float x = cloud.position.x;
        Host.Frames(10);
        // Ten frames move the cloud by exactly 1 along x, so it drifts 0.1 a frame.
        Assert.Equal(x + 1f, cloud.position.x, 3);
        // Placed just short of the far side, the cloud must be sent back to exactly -45 by the
        // next frame rather than moved on by 0.1.
        cloud.position = new Vector3(43.95f, 15, 40);
        Host.Frames(1);
        Assert.Equal(-45f, cloud.position.x);

        Host.Run("click play");
        Assert.Single(Object.FindObjectsOfType<controller>());
        // Host.Start is called again so that quit is clicked on a fresh start.
        Host.Start();
        Host.Run("click quit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void A_run_starts_at_normal_time_and_speeds_up()
    {
        // Time starts slowed to 0.5, so the assert below shows that starting a run resets it to 1.
        Time.timeScale = 0.5f;
        Game();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(control.panel.activeSelf);
        Assert.Equal(20.3f, control.HorizontalSpeed, 3);
        // Over 2.5 s the speed rises from 20.3 to 20.9, a gain of 0.6 or 0.24 a second on average;
        // vertical speed and air time are checked at the same moment.
        Host.Run("wait 2.5");
        Assert.Equal(20.9f, control.HorizontalSpeed, 3);
        Assert.Equal(23.57f, control.VerticalSpeed, 2);
        Assert.Equal(0.849f, control.AirTime, 3);
        control.score = 5;
        control.coin = 2;
        Host.Frames(1);
        // The score text adds coins to score, so 5 and 2 show as 7.
        Assert.Equal("Score: 7", Find<Text>("score").text);
        control.damaged = 1;
        // Damage is timed from dmg_time on the real-time clock; it still stands 1.9 s later and is
        // cleared by 2.1 s.
        control.dmg_time = Time.realtimeSinceStartup;
        Host.Run("wait 1.9");
        Assert.Equal(1, control.damaged);
        Host.Run("wait 0.2");
        Assert.Equal(0, control.damaged);
    }

    [Fact]
    public void Track_is_laid_ahead_moves_at_the_speed_stops_with_the_run_and_is_cleaned_behind()
    {
        Game(track: true);
        Host.Run("wait 0.5");
        var pieces = Object.FindObjectsOfType<spawned>().Where(s => !s.CompareTag("coin")).Select(s => s.transform).ToList();
        Assert.NotEmpty(pieces);
        // Track pieces are told from coins by tag, and every piece laid in the first half second
        // starts at z 70 or more.
        Assert.All(pieces, p => Assert.True(p.position.z >= 70));
        Assert.All(pieces, p => Assert.Equal(-control.HorizontalSpeed, p.GetComponent<Rigidbody>().velocity.z, 3));
        control.HorizontalSpeed = 30;
        Host.Frames(1);
        // Each piece's velocity follows HorizontalSpeed from the very next frame, as the change to
        // 30 shows.
        Assert.All(pieces, p => Assert.Equal(-30f, p.GetComponent<Rigidbody>().velocity.z, 3));
        Host.Run("wait 1");
        // Another second passes without a piece being added or removed.
        Assert.Equal(pieces.Count, Object.FindObjectsOfType<spawned>().Count(s => !s.CompareTag("coin")));

        // A rock put at z -15 must be gone within half a second; == null is used because Unity's
        // Object overload makes a destroyed object equal null.
        GameObject passed = Put(spawner.rock, 3, 2, -15);
        Host.Run("wait 0.5");
        Assert.True(passed == null);
        control.stop = true;
        Host.Frames(1);
        float z = pieces[0].position.z;
        Host.Run("wait 0.5");
        // With stop set, the first piece keeps exactly the same z over half a second.
        Assert.Equal(z, pieces[0].position.z);
    }

    [Fact]
    public void Pickups_are_a_magnet_or_else_a_boost_never_twice_in_a_row_nor_in_an_excluded_lane()
    {
        Game();
        control.magnetRarity = 1;
        control.boostRarity = 1;
        var spawnUps = typeof(spawnProps).GetMethod("spawnUps", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        string got = "";
        for (int i = 0; i < 8; i++)
        {
            int placed = (int)spawnUps.Invoke(spawner, new object[] { 0, 2 });
            Host.Frames(1);
            // Each call is coded as '-' when nothing was placed, 'M' when the magnet count has
            // grown past the M's so far, else 'B'; one frame passes first so the new pickup can be
            // found.
            got += placed == 0 ? "-" : Count("magnet") > got.Count(c => c == 'M') ? "M" : "B";
        }
        // With both rarities at 1 the sequence is fixed: magnet, boost, magnet, nothing, then the
        // same again, so no kind comes twice in a row.
        Assert.Equal("MBM-MBM-", got);
        // For the arguments 0 and 2, every pickup lies at x 0.
        Assert.All(Object.FindObjectsOfType<spawned>(), s => Assert.Equal(0f, s.transform.position.x));
    }

    [Fact]
    public void Scenery_keeps_four_sections_and_the_backdrop_loops()
    {
        Game(scenery: true);
        // Speed and its cap are both set to 100, so no climb can change the speed during the
        // checks below.
        control.MaxHorizontalSpeed = control.HorizontalSpeed = 100;
        Host.Frames(2);
        var sections = Object.FindObjectsOfType<EnvironmentPiece>();
        Assert.Equal(4, sections.Length);
        // Sections left of x 0 are mirrored with a scale x of -1, and those on the right keep 1.
        Assert.All(sections, s => Assert.Equal(s.transform.position.x < 0 ? -1f : 1f, s.transform.localScale.x));
        Material curved = sections[0].gameObject.GetComponentInChildren<env_child>().GetComponent<MeshRenderer>().material;
        // The curved child must share its parent's texture object, not a copy.
        Assert.Same(sections[0].GetComponent<MeshRenderer>().material.mainTexture, curved.mainTexture);
        Assert.Equal(0.002f, curved.values["_Curvature"]);
        Assert.Equal(new Vector4(0f, 0f, -0.62f, 0f), curved.values["_RelativePos"]);

        Host.Run("wait 1.9");
        Assert.True(sections[1] == null);
        // By 1.9 s the second section found has been destroyed and env_counter is 3; 0.3 s later
        // it is 5 and five sections exist.
        Assert.Equal(3, control.env_counter);
        Host.Run("wait 0.3");
        Assert.Equal(5, control.env_counter);
        Assert.Equal(5, Object.FindObjectsOfType<EnvironmentPiece>().Length);

        background back = Object.FindObjectsOfType<background>()[0];
        back.size = 50;
        Host.Run("wait 1");
        // With a size of 50, the backdrop stays between 0 and 49.9 short of its start along z
        // after a second, so it has looped instead of running on.
        Assert.InRange(back.start.z - back.transform.position.z, 0f, 49.9f);
    }

    [Fact]
    public void Coins_come_in_arcs_and_lines_spin_and_count_when_touched()
    {
        Game();
        coinSpawn coins = spawner.GetComponent<coinSpawn>();
        // Two coroutines lay coins: an arc of 13 with the flag true, found at x -3, and a line of
        // 5 at height 1.6.
        coins.StartCoroutine(coins.spawn(2f, 20f, 0, true, 13));
        coins.StartCoroutine(coins.spawn(1.6f, 20f, 2, false, 5));
        Host.Run("wait 1");
        Transform[] arc = Object.FindObjectsOfType<coin>().Where(c => c.transform.position.x == -3).Select(c => c.transform).ToArray();
        Assert.Equal(13, arc.Length);
        Assert.Equal(2f, arc[0].position.y, 3);
        // The arc starts at height 2 and its middle coin, the seventh of 13, is at 7, so the arc
        // rises by 5.
        Assert.Equal(7f, arc[6].position.y, 3);
        Assert.Equal(5, Object.FindObjectsOfType<coin>().Count(c => c.transform.position.y == 1.6f));
        Quaternion turn = arc[0].rotation;
        Host.Frames(1);
        Assert.NotEqual(turn, arc[0].rotation);

        Put(coins.coin, 0, 1.6f, 6);
        // A coin put at z 6 in the middle reaches the player within 0.5 s, adding one coin and one
        // point to the score.
        Host.Run("wait 0.5");
        Assert.Equal(1, control.coin);
        Assert.Equal("Score: 1", Find<Text>("score").text);
    }

    [Fact]
    public void Player_jumps_rolls_changes_lanes_and_a_second_damage_ends_the_run()
    {
        Game();
        Host.Run("key Space");
        Host.Run("wait 0.4");
        // Space lifts the player above 4 within 0.4 s; S in the air then brings them down to about
        // 0.93 within 0.3 s.
        Assert.True(At.y > 4);
        Host.Run("key S");
        Host.Run("wait 0.3");
        Assert.Equal(0.93f, At.y, 1);
        Host.Run("wait 0.5");
        Host.Run("key S");
        // S on the ground makes the collider 0.75 high, and it is back to 1.8 a second later.
        Assert.Equal(0.75f, hero.GetComponent<BoxCollider>().size.y);
        Host.Run("wait 1");
        Assert.Equal(1.8f, hero.GetComponent<BoxCollider>().size.y);

        Host.Run("key A");
        Host.Run("wait 0.3");
        Assert.Equal(-3f, At.x, 3);
        Host.Run("swipe none");
        Host.Run("wait 0.3");
        // A swipe with no direction leaves the lane as it is.
        Assert.Equal(-3f, At.x, 3);
        Host.Run("key A");
        // Moving left from x -3 counts as damage at once; the platform put at x 0 then blocks the
        // move right, giving a second damage and keeping x at -3.
        Assert.Equal(1, control.damaged);
        Put(spawner.platformLongOpen, 0, 2.05f, 0);
        Host.Run("key D");
        Assert.Equal(-3f, At.x, 3);
        Assert.Equal(2, control.damaged);
        Host.Run("wait 0.5");
        // Within half a second of the second damage, exactly one object tagged gorilla exists.
        Assert.Single(Object.FindObjectsOfType<GameObject>(), g => g.CompareTag("gorilla"));
    }

    [Fact]
    public void Magnet_pulls_the_coins_ahead_for_its_duration()
    {
        Game();
        coinSpawn coins = spawner.GetComponent<coinSpawn>();
        Put(spawner.magnet, 0, 2, 10);
        for (int i = 0; i < 3; i++) Put(coins.coin, 3, 1.6f, 20 + 2 * i);
        Host.Run("wait 2");
        // After the magnet at z 10 is taken, the three coins at x 3 and z 20, 22 and 24 are all
        // collected within 2 s.
        Assert.Equal(3, control.coin);
        control.magnetDuration = 0;
        Put(coins.coin, 3, 1.6f, 10);
        Host.Run("wait 1");
        // Once magnetDuration is 0, a coin put at the side is no longer collected.
        Assert.Equal(3, control.coin);
    }

    [Fact]
    public void Boost_launches_the_player_at_top_speed_with_clouds_and_platforms_then_restores()
    {
        Game(scenery: true);
        Host.Run("wait 1");
        // spawner.t is noted after a second so that the boost can be shown to hold it still.
        float laid = spawner.t;
        Put(spawner.boost, 0, 2, 5);
        Host.Run("wait 0.5");
        Assert.Equal(500, control.score);
        Assert.True(control.boost);
        // Within half a second the boost makes the score 500, sets boost and brings the speed to
        // between 180 and 181.
        Assert.InRange(control.HorizontalSpeed, 180f, 181f);
        Host.Run("key W");
        Assert.True(At.y > 5);
        // W then lifts the player above 5, and at least three objects named Cloud exist.
        Assert.True(Object.FindObjectsOfType<GameObject>().Count(g => g.name.StartsWith("Cloud")) >= 3);
        Host.Run("wait 0.7");
        Assert.False(hero.GetComponent<Rigidbody>().useGravity);
        Assert.True(Object.FindObjectsOfType<platform>().Length >= 4);
        // 0.7 s later gravity is off for the player, at least four platforms exist and spawner.t
        // has not moved.
        Assert.Equal(laid, spawner.t);
        Host.Run("wait 1.7");
        Assert.False(control.boost);
        Assert.True(control.HorizontalSpeed < 21);
        Assert.DoesNotContain(Object.FindObjectsOfType<GameObject>(), g => g.name.StartsWith("Cloud"));
        // After 1.7 s more the boost is over: speed is under 21, the clouds are gone and spawner.t
        // has moved on by more than 2.
        Assert.True(spawner.t > laid + 2);
        Host.Run("wait 0.5");
        // Half a second later the speed is still under 21, so it is not raised again.
        Assert.True(control.HorizontalSpeed < 21);
    }

    [Fact]
    public void A_crash_stops_the_run_pushes_the_player_back_and_shows_the_final_score()
    {
        Game(track: true);
        control.coin = 4;
        GameObject rock = Put(spawner.rock, 0, 2, 10);
        Host.Run("wait 0.7");
        // Within 0.7 s of meeting the rock at z 10 the speed is -15, the spawner is disabled and
        // the rock ends up more than 1.5 ahead of the player.
        Assert.Equal(-15f, control.HorizontalSpeed);
        Assert.False(spawner.enabled);
        Assert.True(rock.transform.position.z > At.z + 1.5f);
        Host.Run("wait 1");
        Assert.Equal(0f, control.HorizontalSpeed);
        Assert.True(control.stop);
        Assert.All(Object.FindObjectsOfType<Rigidbody>().Where(b => !b.CompareTag("Player")), b => Assert.Equal(Vector3.zero, b.velocity));
        // A second later everything has stopped: speed is 0, stop is set, every body but the
        // player has zero velocity and no spawned object is left.
        Assert.Empty(Object.FindObjectsOfType<spawned>());
        Host.Run("wait 2.6");
        // After 2.6 s more, the game-over panel shows 4, the coin count set at the start.
        Assert.Equal("4", control.panel.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void Game_over_buttons_replay_go_back_or_quit()
    {
        Game();
        Put(spawner.rock, 0, 2, 10);
        // Four seconds after a rock at z 10, the game-over buttons can be clicked; each button
        // gets a fresh Game first.
        Host.Run("wait 4");
        Host.Run("click play");
        // Play must give a new controller, not the old one.
        Assert.NotSame(control, Find<controller>("control"));
        Game();
        Put(spawner.rock, 0, 2, 10);
        Host.Run("wait 4");
        Host.Run("click back");
        // Back must lead to a scene with exactly one manager.
        Assert.Single(Object.FindObjectsOfType<manager>());
        Game();
        Put(spawner.rock, 0, 2, 10);
        Host.Run("wait 4");
        Host.Run("click quit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void Camera_sits_behind_and_above_and_dips_under_a_closed_tunnel()
    {
        Game();
        Transform cam = hero.GetComponentInChildren<cam_scr>().transform;
        Assert.Equal(new Vector3(0, 4, -2.858f), cam.localPosition);
        Put(spawner.platformTunnelClosed, 0, 2.05f, 20);
        Host.Run("wait 1");
        Assert.Equal(2f, cam.localPosition.y, 1);
        Host.Run("wait 1");
        // A closed tunnel at z 20 lowers the camera to about 2 within a second, and it is back
        // near 4 a second after that.
        Assert.Equal(4f, cam.localPosition.y, 1);
    }

    [Fact]
    public void Test_script_moves_its_object_20_a_second_along_minus_z()
    {
        Game();
        Transform box = Object.FindObjectsOfType<test>().Single().transform;
        Assert.Equal("Test", box.name);
        float z = box.position.z;
        Host.Run("wait 1");
        // A second of play moves the Test object 20 toward minus z, to one decimal place.
        Assert.Equal(z - 20f, box.position.z, 1);
    }
}
