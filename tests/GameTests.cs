/*
 * Plays the scene that Scene builds through Scene.Do, as a user would, and checks the printed
 * status lines, the engine's prints and the scripts' static fields. The constructor resets those
 * statics and reloads the scene before each test. Type returns only what its own lines printed.
 * Throw and direct assignments place the ball or paddles where a test needs them without playing
 * them there. Times are seconds of game time at 0.02 a frame, so a round's three-second countdown
 * is crossed with waits such as 2.9 and then 0.2.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The jobs, played on the start's scene; one class, as the scripts share statics.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test. It must zero the
    /// statics because Scene.Load rebuilds objects but leaves static fields as the last test left
    /// them; Quitting is cleared because the Exit test sets it.
    /// </summary>
    public GameTests()
    {
        // The statics outlive a scene: as a new program has them.
        ScoreSystem.p1points = ScoreSystem.p2points = 0;
        BarBehavior.movespeed = .05f;
        Engine.Quitting = false;
        // The output is redirected before Load, so prints made while the scene wakes are captured
        // too.
        Console.SetOut(output);
        Scene.Load();
    }

    /// <summary>Types the lines into the started game; returns what it printed for them.</summary>
    string Type(params string[] lines)
    {
        // Clearing first makes the result hold only the engine prints and status lines from these
        // lines.
        output.GetStringBuilder().Clear();
        foreach (var line in lines)
            Console.WriteLine(Scene.Do(line));
        return output.ToString();
    }

    static Rigidbody2D Ball => Scene.Ball.GetComponent<Rigidbody2D>();

    /// <summary>Puts the ball at x, y with the velocity vx, vy, as if play had got it there.</summary>
    static void Throw(float x, float y, float vx, float vy)
    {
        Scene.Ball.transform.position = new Vector3(x, y, 0);
        Ball.velocity = new Vector2(vx, vy);
    }

    static float Y(GameObject o) => o.transform.position.y;

    [Fact]
    public void PlayFromTheMenuSwitchesToTheGameAndKicksTheBallOnceTheCountdownIsOver()
    {
        var printed = Type("GoToGame");
        foreach (var line in new[] { "MenuVideo stops", "GameVideo plays", "MenuMusic stops", "GameAudio plays" })
            Assert.Contains(line, printed);
        Assert.EndsWith("shown: GameCamera GameVideo", printed.TrimEnd());

        Type("wait 2.9");
        Assert.True(BallBehavior.HasGameStarted);
        Type("wait 0.2");
        Assert.False(BallBehavior.HasGameStarted);
        // The kick (200, 100) outweighs a launch to either side.
        Assert.True(Ball.velocity.x > 0 && Ball.velocity.y > 0);
    }

    [Fact]
    public void ARoundCountsDownThreeSecondsThenLaunchesAtASpeedHeldAtTenAndARestingBallStartsAnother()
    {
        Type("wait 2.9");
        Assert.Equal(0, Ball.velocity.magnitude);
        Type("wait 0.2");
        // Each launch in these tests ends at speed 10, whatever way it points.
        Assert.Equal(10, Ball.velocity.magnitude, 3);

        Type("wait 0.4");
        // A ball brought to rest starts another round: it is set back at the origin and the
        // countdown restarts at 3.
        Ball.velocity = Vector2.zero;
        Assert.Contains("countdown 3 ball (0.00, 0.00) speed 0.00", Type("wait 0.1"));
        Assert.Contains("countdown 2 ball (0.00, 0.00) speed 0.00", Type("wait 1"));
        Assert.Contains("countdown 0 (hidden)", Type("wait 2"));
        Assert.Equal(10, Ball.velocity.magnitude, 3);
        // Thrown at 20, the ball is back at 10 after one frame.
        Throw(0, 0, 20, 0);
        Type("wait 0.02");
        Assert.Equal(10, Ball.velocity.x, 3);
    }

    [Fact]
    public void ThePlayersPaddleFollowsTheMouse()
    {
        // Screen y 810 gives (810 / 1080 - 0.5) × 2 × 5 = 2.5 in the world; y 2000 would give
        // 13.5, which is held at the upper limit 2.87.
        Type("mouse 960 810");
        Assert.Equal(2.5, Y(Scene.Bar1), 3);
        Type("mouse 960 2000");
        Assert.Equal(2.87, Y(Scene.Bar1), 3);
    }

    [Fact]
    public void TheComputersPaddleClosesAShareOfItsGapToTheBallSetByTheDifficulty()
    {
        // With the ball at y 0 before any launch, the expected values mean one frame moves the
        // paddle a share of its gap: 2 - 0.05 × 2 = 1.9 with facil, then 1.9 less 0.081 of it with
        // dificil.
        Scene.Bar2.transform.position = new Vector3(8, 2, 0);
        Type("facil");
        Assert.Equal(1.9, Y(Scene.Bar2), 4);
        Type("dificil");
        Assert.Equal(1.9 * (1 - .081), Y(Scene.Bar2), 4);
        Type("medio");
        Assert.Equal(.07f, BarBehavior.movespeed);
    }

    [Fact]
    public void PaddlesStayBetweenTheirLimits()
    {
        // Screen y -500 gives about -9.63, held at the lower limit -4.22.
        Type("mouse 960 -500");
        Assert.Equal(-4.22, Y(Scene.Bar1), 3);
        foreach (var (y, limit) in new[] { (9f, 2.87), (-9f, -4.22) })
        {
            Scene.Bar2.transform.position = new Vector3(8, y, 0);
            Type("wait 0.02");
            Assert.Equal(limit, Y(Scene.Bar2), 3);
        }
    }

    [Fact]
    public void APaddleSendsTheBallBackAndAWallKeepsItsHorizontalDirection()
    {
        Type("wait 3.1");
        // Bar1's right face is at -7.75, so the ball's centre touches it at -7.6, 0.3 away, which
        // it covers within the 5 frames at 0.2 a frame.
        Throw(-7.3f, 0, -10, 0);
        var printed = Type("wait 0.1");
        Assert.True(Ball.velocity.x > 0);
        Assert.Contains("GameAudio plays Bounce", printed);
        Assert.Contains("Spark plays", printed);

        // The top contact is at 2.85, so the ball reaches it in the second frame; the wall flips
        // only the vertical velocity.
        Throw(0, 2.6f, 1, 9.95f);
        Assert.Contains("GameAudio plays Bounce", Type("wait 0.1"));
        Assert.True(Ball.velocity.x > 0 && Ball.velocity.y < 0);
    }

    [Fact]
    public void APointScoresShakesTheCameraAndStartsANewRound()
    {
        Type("GoToGame", "wait 3.6");
        // The ball is past Bar2 (x 7.75 to 8.25) and touches the right wall's face at 8.85.
        Throw(8.6f, 0, 10, 0);
        var printed = Type("wait 0.1");
        Assert.Contains("GameAudio plays point", printed);
        // One round, launched once: a second would cancel the first launch's x half the time.
        Assert.Single(printed.Split('\n'), line => line == "started");
        Assert.Contains("score 1-0 countdown 3 ball (0.00, 0.00) speed 0.00", printed);
        // Right after the point the camera is off the origin; 0.3 s later, its shaking time, it is
        // back and unrotated.
        Assert.DoesNotContain("camera (0.00, 0.00)", printed);
        Assert.Contains("camera (0.00, 0.00)", Type("wait 0.3"));
        Assert.Equal(0, Scene.GameCamera.transform.eulerAngles.z);

        Type("wait 3");
        Throw(-8.6f, 0, -10, 0);
        Assert.Contains("score 1-1", Type("wait 0.1"));
    }

    [Fact]
    public void ThePointsButtonsSetThePointsToWin()
    {
        // Ending on TresPuntos leaves PointsToWin at 3 for later tests, as the constructor does
        // not reset it.
        foreach (var (button, points) in new[] { ("SietePuntos", 7), ("OncePuntos", 11), ("TresPuntos", 3) })
        {
            Type(button);
            Assert.Equal(points, ScoreSystem.PointsToWin);
        }
    }

    [Fact]
    public void ReachingThePointsToWinShowsTheResultOnceThePlayersWinFirstAndPauses()
    {
        // Both sides are at 3, the points to win: only the player's win is shown.
        ScoreSystem.p1points = ScoreSystem.p2points = 3;
        var printed = Type("wait 0.02");
        Assert.Contains("Winner animation win", printed);
        Assert.Contains("GameAudio plays Win", printed);
        Assert.DoesNotContain("Lose", printed);
        Assert.EndsWith("shown: MenuCamera MenuVideo EndMenu Winner", printed.TrimEnd());
        Assert.True(BallBehavior.GamePaused);

        ScoreSystem.p1points = ScoreSystem.p2points = 0;
        // A fresh scene, with the scores zeroed first so it does not end again at once.
        Scene.Load();
        ScoreSystem.p2points = 3;
        printed = Type("wait 0.02");
        Assert.Contains("Loser animation win", printed);
        Assert.Contains("GameAudio plays Lose", printed);
        Assert.EndsWith("shown: MenuCamera MenuVideo EndMenu Loser", printed.TrimEnd());
    }

    [Fact]
    public void PauseFreezesPlayAndResumeGivesTheBallBackItsVelocity()
    {
        Type("wait 3.1");
        var velocity = Ball.velocity;
        var at = Scene.Ball.transform.position;
        Type("Pausa");
        Assert.Equal(Vector2.zero, Ball.velocity);
        Assert.True(Scene.MenuPausa.activeSelf);

        // While paused the mouse does not move the paddle, and a ball left overlapping the right
        // wall scores nothing and plays no sound.
        Type("mouse 960 810", "wait 1");
        Assert.Equal(0, Y(Scene.Bar1));
        Scene.Ball.transform.position = new Vector3(8.9f, 0, 0);
        var printed = Type("wait 0.1");
        Assert.Contains("score 0-0", printed);
        Assert.DoesNotContain("plays", printed);

        Type("DesPausa");
        Assert.False(Scene.MenuPausa.activeSelf);
        Assert.Equal(velocity.x, Ball.velocity.x, 3);
        // One frame after DesPausa the ball has moved by its old velocity times one step.
        Assert.Equal(at.x + velocity.x * Engine.Step, Scene.Ball.transform.position.x, 3);
    }

    [Fact]
    public void ResetRoundFromTheEndScreenClearsTheScoresAndPlaysANewRound()
    {
        Type("wait 3.1");
        ScoreSystem.p1points = 3;
        Type("wait 0.02");
        Assert.Contains("score 0-0", Type("ResetRound"));
        Assert.False(BallBehavior.GamePaused || Scene.EndMenu.activeSelf);
        // After one second the new round's countdown reads 2.
        Assert.Contains("countdown 2 ball (0.00, 0.00) speed 0.00", Type("wait 1"));
        Type("wait 2.1");
        Assert.Equal(10, Ball.velocity.magnitude, 3);
        ScoreSystem.p2points = 3;
        // After the reset, reaching the points ends the game again.
        Assert.Contains("plays Lose", Type("wait 0.02"));
    }

    [Fact]
    public void BackToTheMenuClearsTheScoresAndLoadsTheSceneAgain()
    {
        Type("GoToGame", "SietePuntos");
        ScoreSystem.p1points = 2;
        var printed = Type("Volveralmenu");
        Assert.Equal(0, ScoreSystem.p1points);
        // After the reload the status matches a freshly started game, with the points to win back
        // at 3.
        Assert.EndsWith("score 0-0 countdown  (hidden) ball (0.00, 0.00) speed 0.00 paddles 0.00 0.00 camera (0.00, 0.00) shown: MenuCamera MenuVideo", printed.TrimEnd());
        Assert.Equal(3, ScoreSystem.PointsToWin);
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        var start = Time.time;
        // Exit stops the loop, so "wait 5" is never read and less than a second passes.
        Scene.Play(new StringReader("Exit\nwait 5\n"));
        Assert.True(Engine.Quitting);
        Assert.True(Time.time - start < 1);
    }
}
