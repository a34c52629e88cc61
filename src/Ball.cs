/*
 * Moves a ball within the screen bounds that GameManager stores, bouncing it off the top and
 * bottom edges and off paddles. When it passes the left or right edge it awards a point through
 * scoreBoard. It then sits at the centre until the Pause coroutine calls reset to give it speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour
{
    //meters per second
    private float speed;
    private float radius;
    private Vector2 direction;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Pause());
        // Speed keeps its default of zero until Pause finishes, so the ball waits 1.5 seconds
        // before it first moves.
        direction = Vector2.one.normalized;
        transform.position = Vector2.zero;
        radius = transform.localScale.x / 2f;
    }
    // Update is called once per frame
    void Update()
    {
        transform.Translate(this.direction * this.speed * Time.deltaTime);
        // A bounce also requires moving toward the edge, so a ball still past the edge on the next
        // frame is not flipped back.
        if (transform.position.y < GameManager.bottomLeft.y + radius && direction.y < 0) {
            direction.y = -direction.y;
        }
        if (transform.position.y > GameManager.topRight.y - radius  && direction.y > 0) {
            direction.y = -direction.y;
        }
        if (transform.position.x < GameManager.bottomLeft.x + radius && direction.x < 0)
        {
            scoreBoard.instance.Score2();
            transform.position = Vector2.zero;
            speed = 0;
            StartCoroutine(Pause());
        }
        if (transform.position.x > GameManager.topRight.x - radius && direction.x > 0)
        {
            scoreBoard.instance.Score1();
            transform.position = Vector2.zero;
            speed = 0;
            StartCoroutine(Pause());

        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Paddle")
        {
            bool isRight = other.GetComponent<Paddle>().isRight;
            // The ball reverses only when it is heading toward that paddle's side, so repeated
            // triggers cannot send it back again.
            if (isRight && direction.x > 0) {
                direction.x = -direction.x;
            }
            if (!isRight && direction.x < 0) {
                direction.x = -direction.x;
            }
        }
    }
    private IEnumerator Pause()
    {
        
        yield return new WaitForSeconds(1.5f);
        reset();
    }
    private void reset()
    {
        if (Random.Range(0, 2) < 1)
        {
            // Random.Range with ints returns 0 or 1, so this swap happens half the time; for
            // example, (0.71, 0.71) becomes (-0.71, -0.71).
            direction = new Vector2(-direction.y, -direction.x);
        }
        speed = 10f;
    }
}
