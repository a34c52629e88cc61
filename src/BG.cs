using UnityEngine;

/// <summary>
/// Holds the background so other scripts can reach it through the static bg field.
/// </summary>
public class BG : MonoBehaviour
{
    public static BG bg;
    // Start is called before the first frame update
    void Start()
    {
        bg = this;
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void flip()
    {
        // Negating the x scale mirrors the sprite horizontally. Calling this twice restores it.
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
