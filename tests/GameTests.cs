/*
 * Runs the game scripts headless and checks serving, wall and paddle turns, scoring, paddle input
 * and the background flip, by placing objects or setting axes and then advancing whole frames.
 * xunit makes a new instance per test, and its constructor rebuilds the scene and runs one frame
 * so every script has started; the helpers find the live ball clone and the paddles by name.
 */
using System;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests stay in this one class, which xunit runs one at a time.
public class GameTests
{
    static Transform Find(string name) => GameObject.Find(name).transform;
    static Transform ball => Find("Ball(Clone)");
    static string score => scoreBoard.instance.score.text;
    /// <summary>
    /// One frame's move along each axis at 10 units a second on a diagonal: 10 / 60 / √2 ≈ 0.1179.
    /// </summary>
    static readonly float step = 10 / 60f / MathF.Sqrt(2);

    public GameTests()
    {
        Example.BuildScene();
        Engine.Frame();
    }

    // One frame; returns how far the ball moved along x.
    static float Step()
    {
        float x = ball.position.x;
        Engine.Frame();
        return ball.position.x - x;
    }

    [Fact]
    public void StartsAMatch()
    {
        Assert.True(Screen.fullScreen);
        Assert.Equal(new Vector3(0, 0), ball.position);
        var right = GameObject.Find("PaddleRight").GetComponent<Paddle>();
        var left = GameObject.Find("PaddleLeft").GetComponent<Paddle>();
        Assert.True(right.isRight);
        Assert.False(left.isRight);
        Assert.Equal(new Vector3(GameManager.topRight.x - .5f, 0), right.transform.position);
        Assert.Equal(new Vector3(GameManager.bottomLeft.x + .5f, 0), left.transform.position);
    }

    [Fact]
    public void ServesAfterOneAndAHalfSeconds()
    {
        // Each serve keeps the heading or mirrors it across y = -x, so x stays equal to y.
        for (int serve = 0; serve < 10; serve++)
        {
            // 90 frames are 1.5 s at the stub's fixed 60 frames a second; the ball must still be
            // at the centre, then move one step on the next frame.
            Engine.Frame(90);
            Assert.Equal(new Vector3(0, 0), ball.position);
            Engine.Frame();
            Assert.Equal(step, Math.Abs(ball.position.x), 4);
            Assert.Equal(ball.position.x, ball.position.y, 4);
            // As ScoresAndServesAgain checks, x = ±8.6 on the ball's own side scores a point,
            // which starts the next serve.
            ball.position = new Vector2(Math.Sign(ball.position.x) * 8.6f, 3);
            Engine.Frame();
        }
    }

    [Fact]
    public void TurnsOnceAtTheTopAndTheBottom()
    {
        Engine.Frame(91);
        int up = Math.Sign(ball.position.y);
        // The first pass leaves the ball heading away from that wall, so the second pass, at the
        // opposite wall, also meets it head-on.
        foreach (int wall in new[] { up, -up })
        {
            // Deep in the margin, heading for the wall: it turns, and stays turned while inside.
            ball.position = new Vector2(0, wall * 4.98f);
            Engine.Frame(3);
            // Three frames net one step back toward the centre: for y = 4.98, about 4.862.
            Assert.Equal(wall * (4.98f - step), ball.position.y, 4);
        }
    }

    [Fact]
    public void TurnsOnlyOnAPaddleItHeadsToward()
    {
        Engine.Frame(91);
        float Meet(GameObject thing)
        {
            float heading = Step();
            // A paddle's box touches the ball's only when their centres are closer than (0.5 +
            // 0.5) / 2 = 0.5 in x, so contact starts after one 0.1179 move, at 0.482; the wall, of
            // scale 1, already overlaps at 0.6.
            thing.transform.position = ball.position + new Vector2(Math.Sign(heading) * .6f, 0);
            Engine.Frame(5);
            return Step() * heading;
        }
        var paddle = GameObject.Find(Step() > 0 ? "PaddleRight" : "PaddleLeft");
        Assert.True(Meet(paddle) < 0);
        // The turned ball now heads away from this paddle's side, so meeting it again must not
        // turn it.
        Assert.True(Meet(paddle) > 0);
        var wall = new GameObject("Wall");
        wall.AddComponent<Collider2D>();
        Assert.True(Meet(wall) > 0);
    }

    [Fact]
    public void ScoresAndServesAgain()
    {
        Assert.Equal("0 : 0", score);
        Engine.Frame(91);
        float side = Math.Sign(Step());
        ball.position = new Vector2(side * 8.6f, 3);
        Engine.Frame();
        Assert.Equal(side > 0 ? "1 : 0" : "0 : 1", score);
        Engine.Frame(90);
        Assert.Equal(new Vector3(0, 0), ball.position);
        float heading = Step();
        Assert.Equal(step, Math.Abs(heading), 4);
        // The ball is placed beyond the far edge only while it heads toward that edge, so a serve
        // toward this side is first turned back on its paddle.
        if (Math.Sign(heading) == side)
        {
            // Meets the paddle on that side and turns back toward the other edge.
            ball.position = new Vector2(side * 8.3f, 0);
            Engine.Frame();
        }
        ball.position = new Vector2(-side * 8.6f, 3);
        Engine.Frame();
        Assert.Equal("1 : 1", score);
    }

    [Fact]
    public void MovesAPaddleWithinTheWalls()
    {
        Transform left = Find("PaddleLeft"), right = Find("PaddleRight");
        var still = right.position;
        Input.axes["PaddleLefty"] = 1;
        Engine.Frame(6);
        Assert.Equal(1.5f, left.position.y, 4);
        Engine.Frame(60);
        // Unchecked, 60 more frames would add 15 units; the paddle must stop between 4 and one
        // 0.25 step above it.
        Assert.InRange(left.position.y, 4, 4.25f + 1e-4f);
        Input.axes["PaddleLefty"] = -1;
        float top = left.position.y;
        Engine.Frame();
        // Reversed at the top, it moves a full step at once, so it is not held at the wall.
        Assert.Equal(top - .25f, left.position.y, 4);
        Assert.Equal(still, right.position);
    }

    [Fact]
    public void FlipsTheBackground()
    {
        BG.bg.flip();
        Assert.Equal(-1, BG.bg.transform.localScale.x);
        BG.bg.flip();
        Assert.Equal(1, BG.bg.transform.localScale.x);
    }
}
