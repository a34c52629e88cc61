/*
 * Counts both players' goals and shows them as "player1 : player2" text. Ball reaches it through
 * the static instance set in Start, calling Score2 when the ball leaves on the left and Score1
 * when it leaves on the right.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreBoard : MonoBehaviour
{
    public static scoreBoard instance;
    public int player1Score;
    public int player2Score;
    public Text score;
    void Start()
    {
        instance = this;
        player1Score = 0;
        player2Score = 0;
        score.text = "0 : 0";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Score1()
    {
        player1Score++;
        score.text = player1Score.ToString() + " : " + player2Score.ToString();
    }

    public void Score2()
    {
        player2Score++;
        score.text = player1Score.ToString() + " : " + player2Score.ToString();
    }
}
