/*
 * Holds the health lost per second while the player touches this obstacle.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public float damage;

}
