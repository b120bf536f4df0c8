/*
 * Plays the game through Program.Step, turning each printed frame into a dictionary of its
 * key=value pairs and checking them at chosen frames. Steps and Until send one input line per
 * frame until a frame count or a condition is met, and Meet combines them to bring the enemy to a
 * stop at the player. Each test begins with Play, which restarts at the menu and presses
 * PlayAdventure, so it starts from a freshly built level.
 */
using System;
using System.Collections.Generic;
using Frame = System.Collections.Generic.Dictionary<string, string>;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the tests share the engine's scene, so they run one after another.
public class GameTests
{
    static Frame Step(string line = "") =>
        Program.Step(line).Split(' ').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);

    static Frame Steps(string line, int count) => Until(line, f => --count == 0);

    /// <summary>
    /// Gives up after 300 frames: First then throws, failing the test.
    /// </summary>
    static Frame Until(string line, Func<Frame, bool> done) =>
        Enumerable.Range(0, 300).Select(i => Step(line)).First(done);

    static Frame Play()
    {
        Program.Start();
        return Step("PlayAdventure");
    }

    // Walks until the enemy is aggroed, then waits until it stops at the player.
    static Frame Meet()
    {
        Until("Vertical=1", f => f["aggro"] == "True");
        return Until("", f => f["stop"] == "True");
    }

    [Fact]
    public void MenuTogglesThePlayCanvasLoadsTheLevelAndQuits()
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader("PLAY\nPLAY\nQUIT\nPLAY\n"));
        Console.SetOut(output);
        Program.Main();
        // Four values are expected, from the Start frame and the frames for PLAY, PLAY and QUIT,
        // so the PLAY after QUIT must not run; the empty piece after the last newline adds
        // nothing.
        Assert.Equal("FalseTrueFalseFalse", string.Concat(output.ToString().Split('\n').Select(l => l.Split("canvas=").Last())));
        Assert.Equal("SampleScene", Play()["scene"]);
    }

    [Fact]
    public void TriggersIgnoreWhatIsNotTheirTarget()
    {
        // At the start the weapon and EnemyStop touch the player, AggroRange and HitBox the enemy.
        var frame = Play();
        Assert.Equal(("False", "False", "100/100", "0"), (frame["aggro"], frame["stop"], frame["health"], frame["blood"]));
    }

    [Fact]
    public void WalkingFollowsTheAxesWhereThePlayerFaces()
    {
        Play();
        Assert.Equal("0.00,0.00,0.24", Step("Vertical=1")["player"]);
        Step("Mouse_X=45");
        // The positions show Mouse_X=45 turning the player a quarter turn: forward becomes +x and
        // right becomes -z.
        Assert.Equal("0.24,0.00,0.24", Step("Vertical=1")["player"]);
        Assert.Equal("0.24,0.00,0.00", Step("Horizontal=1")["player"]);
    }

    [Fact]
    public void JumpRisesToJumpheightOnlyFromTheGroundAndFallsBack()
    {
        Play();
        var heights = Enumerable.Range(0, 100).Select(i => float.Parse(Step(i is 0 or 20 ? "Jump" : "")["player"].Split(',')[1])).ToList();
        Assert.InRange(heights.Max(), 2.8f, 3.1f);
        Assert.Equal(0f, heights.Last());
    }

    [Fact]
    public void MouseLookLocksTheCursorClampsPitchAndTurnsThePlayer()
    {
        // The cursor state is static and outlives a test, so it is reset to show that starting the
        // level locks it.
        Cursor.lockState = CursorLockMode.None;
        Assert.Equal("Locked", Play()["cursor"]);
        Assert.Equal("0.00,0.77,0.64", Steps("Mouse_Y=5", 20)["look"]);
        Assert.Equal("0.00,-0.64,0.77", Steps("Mouse_Y=-5", 20)["look"]);
        Assert.Equal("0.77,-0.64,0.00", Step("Mouse_X=45")["look"]);
    }

    [Fact]
    public void TheWeaponStrikesOnClickHurtsWhatItTouchesAndKillsTheEnemy()
    {
        Play();
        Assert.Equal("Schlagen", Step("Mouse0")["weapon"]);
        Assert.Equal("0", Meet()["blood"]);
        // A hit is a click, a quarter turn away and a turn back, so the weapon's trigger leaves
        // the enemy and enters it again; the blood shows one frame after the hit.
        Step("Mouse0 Mouse_X=45");
        Assert.Equal(("False", "1"), (Step("Mouse_X=-45")["dead"], Step()["blood"]));
        Step("Mouse0 Mouse_X=45");
        var frame = Step("Mouse_X=-45");
        Assert.Equal(("True", "2"), (frame["dead"], frame["blood"]));
        frame = Step();
        Assert.Equal(("Dead", "off"), (frame["enemyAnim"], frame["sound"]));
        // The dead enemy stays at least 45 more frames and is removed within the next 10, and the
        // blood is gone by then as well.
        Assert.NotEqual("gone", Steps("", 45)["enemy"]);
        Assert.Equal(("gone", "0"), (Steps("", 10)["enemy"], Step()["blood"]));
    }

    [Fact]
    public void TheEnemyAggroesOnThePlayerChasesAndLooksAtIt()
    {
        Play();
        Assert.Equal(("False", "0.00,0.00,20.00"), (Steps("", 10)["aggro"], Step()["enemy"]));
        Until("Vertical=1", f => f["aggro"] == "True");
        var frame = Step();
        Assert.Equal(("0.00,0.00,19.90", "0.00,0.00,-1.00", "Gehen"), (frame["enemy"], frame["enemyLook"], frame["enemyAnim"]));
    }

    [Fact]
    public void TheEnemyStopsAtThePlayerAndStrikesWithItsSoundOnceAStop()
    {
        Play();
        Steps("Mouse_Y=5", 10);
        var stop = Meet();
        Assert.All(Enumerable.Range(0, 10).Select(i => Step()), f => Assert.Equal((stop["enemy"], "Schlagen"), (f["enemy"], f["enemyAnim"])));
        // The sound starts the frame after stop turns True: 11 frames later it reads 0.22 s, and
        // after the second stop it reads 0.02 on the next frame, so it restarts once per stop.
        Assert.Equal("0.22", Step()["sound"]);
        Until("Vertical=-1", f => f["stop"] == "False");
        var chase = Step();
        Assert.Equal(("Gehen", "off"), (chase["enemyAnim"], chase["sound"]));
        Until("", f => f["stop"] == "True");
        Assert.Equal("0.02", Step()["sound"]);
    }

    [Fact]
    public void TheHitBoxHurtsThePlayerUntilTheLevelRestarts()
    {
        Play();
        Steps("Mouse_Y=5", 10);
        var health = new List<string> { Meet()["health"] };
        for (int i = 0; i < 3; i++)
        {
            Steps("Vertical=-1", 10);
            // Backing away for 10 frames lets the hit box leave the player, so each return lands
            // one new hit of 25.
            health.Add(Until("", f => f["health"] != health.Last())["health"]);
        }
        Assert.Equal(new[] { "75/100", "50/100", "25/100", "0/100" }, health);
        var restart = Step();
        // The frame after health reaches 0 already shows a rebuilt level, with full health and the
        // player back at the origin.
        Assert.Equal(("100/100", "0.00,0.00,0.00"), (restart["health"], restart["player"]));
    }
}
