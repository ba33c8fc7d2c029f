/*
 * Applies the player's per-physics-step motion: it adds the horizontal input and a downward push
 * while a speed boost is active, and slowly raises both speed and gravity scale. It also swaps the
 * head sprite while the player is invulnerable.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public float speed = 1f;
    public float boost = 0;
    public bool move= true;
    private float _x;
    public GameObject Head;
    public Sprite HeadSp;
    public Sprite HeadInvul;

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (move)
        {
            // Adds to the velocity every step instead of setting it, so held input keeps
            // accelerating the body. boost is the factor set by Player.Boost.
            GetComponent<Rigidbody2D>().velocity += new Vector2(_x * speed, -boost*0.5f);
            speed += Time.deltaTime * 0.001f;
            GetComponent<Rigidbody2D>().gravityScale += Time.deltaTime * 0.01f;

            // Clears the push factor once Player's boost timer has ended.
            if (!GetComponent<Player>().boost)
            {
                boost = 0;
            }

            if (GetComponent<Player>().invul)
            {
                Head.GetComponent<SpriteRenderer>().sprite = HeadInvul;
            }
            else
            {
                Head.GetComponent<SpriteRenderer>().sprite = HeadSp;
            }
        }
    }

    /// <summary>
    /// Horizontal input is ignored while a speed boost is active.
    /// </summary>
    public void MoveTap(int i)
    {
        if (boost == 0)
        {
            _x = i;
        }
    }

    /// <summary>
    /// The argument is unused; releasing any direction stops horizontal input.
    /// </summary>
    public void MoveUp(int i)
    {
        _x = 0;
    }
}
