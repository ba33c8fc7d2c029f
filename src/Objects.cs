/*
 * Keeps a shared list of spawned obstacles. Every frame it makes their colliders triggers while
 * the player is boosted or invulnerable, so the player passes through instead of colliding.
 */
using System.Collections.Generic;
using UnityEngine;

public class Objects : MonoBehaviour
{
    public List<GameObject> Obstacle;

    public static Objects main { get; private set; }
    Player pl;

    private void Awake()
    {
        // Set in Awake so that RespawnObstacle.Start can add to the list.
        main = this;
    }
    void Start()
    {
        pl = FindObjectOfType<Player>();
    }

    void Update()
    {
        bool trigger = pl.boost || pl.invul;
        for (int i = 0; i < Obstacle.Count; i++)
        {
            // The else below belongs to the inner if, so destroyed entries skip both branches. An
            // obstacle without its own PolygonCollider2D has its children's colliders switched
            // instead.
            if(Obstacle[i]!=null)
            if (Obstacle[i].GetComponent<PolygonCollider2D>())
            {
                Obstacle[i].GetComponent<PolygonCollider2D>().isTrigger = trigger;
            }
            else
            {
                foreach (var item in Obstacle[i].transform.GetComponentsInChildren<PolygonCollider2D>())
                {
                    item.isTrigger = trigger;
                }
            }
        }
    }
}
