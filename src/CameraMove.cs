/*
 * Makes the camera follow the Player on y and z while keeping its own x. It also passes taps on to
 * the player's Move component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMove : MonoBehaviour {
    
    public GameObject point;
    Move playerMove;

    // Use this for initialization
    void Start () {
        point = FindObjectOfType<Player>().gameObject;
        playerMove = point.GetComponent<Move>();

        // The offset is measured 0.8 seconds after Start. Until then movepl is false and the
        // camera stays still.
        StartCoroutine("startLerp");
    }
    Vector3 offset;
    bool movepl;
    void FixedUpdate () {

        // Vector3.Lerp clamps t to 1, so a value of 2 snaps the camera to the target position each
        // step.
        if (movepl) transform.position = Vector3.Lerp(transform.position, new Vector3 (transform.position.x, point.transform.position.y- offset.y , point.transform.position.z - offset.z), 2);
	}
    

    public void MoveTap(int i)
    {
        // Taps are ignored once the player object is gone.
        if (point != null) playerMove.MoveTap(i);

    }
    public void MoveUp(int i)
    {
        if (point != null) playerMove.MoveUp(i);
    }
    IEnumerator startLerp()
    {
        yield return new WaitForSeconds(0.8f);
        offset = (point.transform.position - transform.position);
        movepl = true;
    }
}
