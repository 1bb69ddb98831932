/*
 * Exercises the level scene's gameplay through host commands. Keys and on-screen buttons cover
 * walking, jumping and swallowing, touch, enter and exit commands cover hazards and level objects,
 * and waits cover timed effects. Each test starts on a freshly opened MainScene and reads its
 * results from the player's transform and Rigidbody2D, from objects found in the scene, from
 * PlayerPrefs and from the printed engine log.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level, MainScene as the example builds it.
/// </summary>
public class LevelTests : GameTest
{
    public LevelTests()
    {
        // xUnit builds a new instance for each test, so every test starts on a newly built scene.
        Open("MainScene");
    }

    /// <summary>
    /// Playermove.instance is read on each access, so these properties see the player of the scene
    /// that is currently open.
    /// </summary>
    static Playermove Player => Playermove.instance;
    static Vector3 Position => Player.transform.position;
    static Vector2 Velocity => Player.GetComponent<Rigidbody2D>().velocity;
    static float MapAngle => GameObject.FindGameObjectWithTag("Finish").transform.localEulerAngles.z;
    /// <summary>
    /// Spawned bullets carry the (Clone) suffix, so this finds a bullet no matter which code
    /// spawned it.
    /// </summary>
    static bool Bullet => GameObject.Find("bullet(Clone)") != null;

    [Fact]
    public void Keys_A_and_D_walk()
    {
        host.Do("key D 10");
        // Ten frames of D move the player 1.2, which is 0.12 a frame; five frames of A then take
        // back 0.6.
        Assert.Equal(1.2f, Position.x, 3);
        Assert.Contains("player2 animation move = True", Printed);
        host.Do("key A 5");
        Assert.Equal(0.6f, Position.x, 3);
        Assert.True(Player.isleft);
    }

    [Fact]
    public void On_screen_buttons_walk()
    {
        host.Do("press Right 10");
        Assert.Equal(1.2f, Position.x, 3);
        host.Do("press Left 5");
        Assert.Equal(0.6f, Position.x, 3);
    }

    [Fact]
    public void Jump_only_from_the_ground()
    {
        host.Do("key Space");
        float rising = Velocity.y;
        // A jump sets an upward speed above 10. A second Space in the air must not add another
        // jump, so the speed is only lower than before.
        Assert.True(rising > 10);
        host.Do("key Space");
        Assert.True(Velocity.y < rising);
        // After 3.2 seconds the player has landed at height 0, and the drop animation flag has
        // been printed.
        host.Do("wait 3.2");
        Assert.Equal(0, Position.y);
        Assert.Contains("player2 animation drop = True", Printed);

        // Back on the ground, the on-screen Jump button jumps just as the key does.
        host.Do("press Jump");
        Assert.True(Velocity.y > 10);
    }

    [Fact]
    public void Swallow_and_spit_on_the_facing_side()
    {
        // The first F swallows, and after 0.4 seconds phagocytosis holds state 1.
        host.Do("key F");
        host.Do("wait 0.4");
        Assert.Equal(1, phagocytosis.instance.state);
        // The second press in this sequence spawns no bullet. The third spits one from the
        // player's x of 0, with no rotation.
        host.Do("key F");
        host.Do("wait 0.6");
        Assert.False(Bullet);

        host.Do("key F");
        host.Do("wait 0.6");
        Assert.Contains("Instantiate bullet(Clone) at (0.00, 0.00", Printed);
        Assert.Equal(Quaternion.identity, GameObject.Find("bullet(Clone)").transform.rotation);

        // Facing left after the A key, a first Devour press leaves no sounds object after 0.4
        // seconds. After a further second, the next press spits a bullet to the left, at x -2.12.
        host.Do("key A");
        host.Do("wait 0.5");
        host.Do("press Devour");
        host.Do("wait 0.4");
        Assert.Null(GameObject.Find("sounds"));
        host.Do("wait 1");
        host.Do("press Devour");
        host.Do("wait 0.6");
        Assert.Contains("Instantiate bullet(Clone) at (-2.12, 0.00", Printed);
    }

    [Fact]
    public void Hazards_kill_and_the_player_respawns()
    {
        // The player walks before meeting each hazard, so the check that the respawn returns to x
        // 0 cannot pass trivially.
        foreach (var hazard in new[] { "touch monster", "touch spines", "enter ne", "enter monster" })
        {
            host.Do("key D 10");
            host.Do(hazard);
            Assert.True(Player.isdead);
            // Keys are also pressed while the player is dead. After 1.1 seconds the player is
            // alive at x 0 with move speed 6 and jump speed 750.
            host.Do("key D 10");
            host.Do("wait 1.1");
            Assert.False(Player.isdead);
            Assert.Equal(0, Position.x);
            Assert.Equal((6, 750), (Player.MoveSpeed, Player.JumpSpeed));
        }
        Assert.Contains("player2 plays die", Printed);
    }

    [Fact]
    public void Checkpoint_keeps_the_spawn_point_and_map_pose()
    {
        // The level is turned first, so the checkpoint is reached with the map at 270 degrees.
        host.Do("touch rot");
        host.Do("wait 1");
        host.Do("enter rebirds");
        var checkpoint = GameObject.FindGameObjectWithTag("rebirds");
        // Reaching the checkpoint disables its collider and lights it.
        Assert.False(checkpoint.GetComponent<Collider2D>().enabled);
        Assert.Contains("rebirds animation trigger light", Printed);

        // After turning back and then dying, the player respawns at the checkpoint, and the map
        // returns to the 270 it had when the checkpoint was reached.
        host.Do("touch rerot");
        host.Do("touch monster");
        host.Do("wait 1.2");
        Assert.Equal(checkpoint.transform.position.x, Position.x);
        Assert.Equal(270, MapAngle, 2);
    }

    [Fact]
    public void Level_turns_and_turns_back_in_turns()
    {
        host.Do("touch rerot");
        // Turning back while the level is not turned plays nothing.
        Assert.DoesNotContain("plays rotate", Printed);

        host.Do("touch rot");
        // While the level turns, the player cannot walk: five frames of D leave x at 0.
        host.Do("key D 5");
        Assert.Equal(0, Position.x);
        // Each surface is followed by a one second wait. From 270, leftro keeps 270, rerot returns
        // to 0, leftro from 0 gives 90, and releft undoes that to 0.
        foreach (var (surface, angle) in new[] { ("rot", 270), ("leftro", 270), ("rerot", 0), ("leftro", 90), ("releft", 0) })
        {
            host.Do("touch " + surface);
            host.Do("wait 1");
            Assert.Equal(angle, MapAngle, 2);
        }
        host.Do("key D 5");
        // Once the turns are finished, walking works again at 0.12 a frame.
        Assert.Equal(0.6f, Position.x, 3);
    }

    [Fact]
    public void Spring_launches_and_springs_back()
    {
        var spring = GameObject.FindGameObjectWithTag("spring").transform;
        host.Do("touch spring");
        // The spring launches harder than a jump and is squashed to 0.3 wide; 0.2 seconds later
        // its width is 0.29.
        Assert.True(Velocity.y > 20);
        Assert.Equal(0.3f, spring.localScale.x);
        host.Do("wait 0.2");
        Assert.Equal(0.29f, spring.localScale.x);
    }

    [Fact]
    public void Del_teleports_hint_shows_its_sign_and_canna_hides_the_player()
    {
        host.Do("enter del");
        // Entering del moves the player to the x of the object named place.
        Assert.Equal(GameObject.Find("place").transform.position.x, Position.x);

        var sign = GameObject.Find("sign").GetComponent<SpriteRenderer>();
        host.Do("enter hint");
        // The sign shows only while the player is inside the hint area.
        Assert.True(sign.enabled);
        host.Do("exit hint");
        Assert.False(sign.enabled);

        var sprite = Player.GetComponent<SpriteRenderer>();
        host.Do("enter canna");
        // Inside canna the sprite is fully transparent and the player moves right; leaving
        // restores full alpha.
        Assert.Equal(0, sprite.color.a);
        Assert.True(Velocity.x > 0);
        host.Do("exit canna");
        Assert.Equal(1, sprite.color.a);
    }

    [Fact]
    public void Conch_fires_its_bullet_on_touch_and_on_trigger()
    {
        host.Do("touch work");
        host.Do("enter work");
        host.Do("wait 0.1");
        // Splitting on the log text gives one piece more than the number of matches, so 3 means
        // one bullet from the touch and one from the trigger.
        Assert.Equal(3, Printed.Split("Instantiate bullet(Clone)").Length);
    }

    [Fact]
    public void End_keeps_the_highest_level_and_shows_the_panel()
    {
        PlayerPrefs.SetInt("checknum", 0);
        host.Do("enter end");
        // A stored 0 is raised to 1, but a higher stored 5 is kept, so checknum holds the highest
        // level reached.
        Assert.Equal(1, PlayerPrefs.GetInt("checknum", 0));
        Assert.Contains("end animation trigger win", Printed);
        // The complete panel appears only after a one second wait.
        Assert.Null(GameObject.Find("LevelCompletePanel"));
        host.Do("wait 1");
        Assert.NotNull(GameObject.Find("LevelCompletePanel"));

        PlayerPrefs.SetInt("checknum", 5);
        host.Do("enter end");
        Assert.Equal(5, PlayerPrefs.GetInt("checknum", 0));
    }

    [Fact]
    public void Animation_events_step_unflip_and_spit()
    {
        // Animation events are called directly. aud prints no walk play on a fresh level, but does
        // after a jump and 0.7 seconds.
        Player.aud();
        Assert.DoesNotContain("player2 plays walk", Printed);
        host.Do("key Space");
        host.Do("wait 0.7");
        Player.aud();
        Assert.Contains("player2 plays walk", Printed);

        var sprite = Player.GetComponent<SpriteRenderer>();
        sprite.flipX = true;
        // isleft clears flipX.
        phagocytosis.instance.isleft();
        Assert.False(sprite.flipX);

        // State spawns a bullet when state is 1, without going through input.
        phagocytosis.instance.state = 1;
        phagocytosis.instance.State();
        Assert.True(Bullet);
    }
}
