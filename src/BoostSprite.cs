/*
 * Sets this object's world rotation to zero every physics step, so it never turns with its parent.
 */
using UnityEngine;

public class BoostSprite : MonoBehaviour {



    private void FixedUpdate()
    {
        transform.rotation = Quaternion.EulerAngles(0, 0, 0);
    }
}
