/*
 * Destroys the object the first time it leaves the camera view after having been seen. It also
 * takes the object out of Objects.main.Obstacle.
 */
using System.Collections.Generic;
using UnityEngine;

public class DestGameObject : MonoBehaviour {
    public bool is_visible;
    public GameObject RenderObj;
	// Use this for initialization
	void Start () {
        // With no RenderObj assigned, the object's own Renderer is used.
        if (RenderObj == null)
        {
            RenderObj = gameObject;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (RenderObj.GetComponent<Renderer>().isVisible)
        {
            is_visible = true;
        }
        else {
            // Objects that were never visible are kept, so obstacles spawned off-screen stay
            // alive.
            if (is_visible)
            {
                Destroy(gameObject);
                Objects.main.Obstacle.Remove(gameObject);
            }
        }
        
    }
}
