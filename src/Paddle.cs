/*
 * Drives one player paddle from input axes. GameManager calls Init right after spawning to pick
 * the side, starting position and axis name prefix. Update then moves the paddle each frame and
 * stops it at the bounds held in GameManager. Ball reads isRight to choose which way to bounce.
 */
using UnityEngine;

public class Paddle : MonoBehaviour
{
    // meters per second
     [SerializeField] private float speed = 15f;
    
    private float height;
    private float width;
    private string input;
    public bool isRight;
    private float verticalMove;
    private float horizontalMove;
    void Start()
    {
        height = this.transform.localScale.y;
        width = this.transform.localScale.x;
    }

    public void Init(bool isRightPaddle) {
        this.isRight = isRightPaddle;
        Vector2 pos = Vector2.zero;
        if (isRightPaddle) {
            pos = new Vector2(GameManager.topRight.x, 0);
            // The paddle starts one scale-width in from its side edge and vertically centred at y
            // = 0.
            pos -= Vector2.right * this.transform.localScale.x;
            input = "PaddleRight";
        }
        else {
            pos = new Vector2(GameManager.bottomLeft.x, 0);
            pos += Vector2.right * this.transform.localScale.x;
            input = "PaddleLeft";
        }
        this.transform.position = pos;
        this.transform.name = input;
    }
    // Update is called once per frame
    void Update()
    {
        // Axis names are the prefix plus "y" or "x", such as PaddleRighty; with speed 15, full
        // input and a 0.02 second frame, the paddle moves 0.3 units.
        verticalMove = Input.GetAxis(input + "y") * Time.deltaTime * speed;
        horizontalMove = Input.GetAxis(input + "x") * Time.deltaTime * speed;

        // Motion toward an edge is zeroed once the paddle is past the limit, while motion away
        // from it still applies, so a paddle at the limit can move back.
        if (transform.position.y < GameManager.bottomLeft.y + height / 2f && verticalMove < 0) {
            verticalMove = 0;
        }
        if (transform.position.y > GameManager.topRight.y - height / 2f  && verticalMove > 0) {
            verticalMove = 0;
        }
        if (transform.position.x < GameManager.bottomLeft.x + width && horizontalMove < 0)
        {
            horizontalMove = 0;
        }
        if (transform.position.x > GameManager.topRight.x - width && horizontalMove > 0)
        {
            horizontalMove = 0;
        }
        transform.Translate(verticalMove * Vector2.up);
        transform.Translate(horizontalMove * Vector2.right);
    }
    
}
