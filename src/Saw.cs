/*
 * Spins its object about z by speed degrees per second of scaled time.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    public float speed = 180f;

    void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
