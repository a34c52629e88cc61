/*
 * Sets up a match by turning the screen corners into world-space bounds in static fields, then
 * spawning one ball and two paddles from the same prefab.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public Ball ball;
    public Paddle paddle;
    public static Vector2 bottomLeft;
    public static Vector2 topRight;
    private void Start()
    {
        Screen.fullScreen = true;
        bottomLeft = Camera.main.ScreenToWorldPoint(Vector2.zero);
        topRight = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));

        Instantiate(this.ball);
        Paddle paddleR = Instantiate(this.paddle);
        Paddle paddleL = Instantiate(this.paddle);
        // Init places paddles from bottomLeft and topRight, so those must be assigned above first.
        paddleR.Init(true);
        paddleL.Init(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
