// The host's part: builds the scene that the Unity scene would hold, then runs its frames.
// Usage: seconds [AXIS=VALUE ...], the axes held throughout.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Ball and Paddle become prefabs; the GameManager keeps their scripts, and the stub's
    /// Instantiate returns the copy's component at the same index, so each copy keeps its collider
    /// and script.
    /// </summary>
    public static void BuildScene()
    {
        Engine.NewScene();
        // Not live, so Engine.Frame neither starts, updates nor collides it, and GameObject.Find
        // cannot see it; only copies made by Instantiate join the scene.
        var ball = new GameObject("Ball", false);
        ball.transform.localScale = new Vector3(.5f, .5f);
        ball.AddComponent<Collider2D>();
        var paddle = new GameObject("Paddle", false) { tag = "Paddle" };
        paddle.transform.localScale = new Vector3(.5f, 2);
        paddle.AddComponent<Collider2D>();
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.ball = ball.AddComponent<Ball>();
        manager.paddle = paddle.AddComponent<Paddle>();
        var board = new GameObject("ScoreBoard");
        board.AddComponent<scoreBoard>().score = board.AddComponent<Text>();
        new GameObject("Background").AddComponent<BG>();
    }

    static void Main(string[] args)
    {
        BuildScene();
        // Axes are set only after BuildScene because NewScene clears Input.axes; each argument
        // must read NAME=VALUE with an invariant-culture number, e.g. PaddleLefty=1.
        foreach (var axis in args[1..])
        {
            var pair = axis.Split('=');
            Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
        }
        // Seconds become whole frames at 60 a second, truncated: 2.5 gives 150 frames.
        int frames = (int)(float.Parse(args[0], CultureInfo.InvariantCulture) * 60);
        for (int frame = 0; frame < frames; frame++)
        {
            Engine.Frame();
            // Reports every 30th frame, each half second: after frame index 29 it prints 0.5s.
            if (frame % 30 == 29)
                Console.WriteLine($"{(frame + 1) / 60f:F1}s  {scoreBoard.instance.score.text}  " +
                    $"{Position("Ball(Clone)")}  {Position("PaddleLeft")}  {Position("PaddleRight")}");
        }
    }

    static string Position(string name)
    {
        // Throws if no live object has that name.
        var p = GameObject.Find(name).transform.position;
        return FormattableString.Invariant($"{name} ({p.x:F2}, {p.y:F2})");
    }
}
