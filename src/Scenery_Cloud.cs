/*
 * Drifts an object along local x and wraps it to the far side once it passes ±farXPos in its
 * direction of travel, so 48.02 becomes -48.
 */
using UnityEngine;

public class Scenery_Cloud : MonoBehaviour {
    public float moveSpeed = 1;
    public float farXPos = 48f;

    void Update () {
        Vector3 pos = this.transform.localPosition;
        pos += Vector3.right * moveSpeed * Time.deltaTime;

        if (pos.x > farXPos && moveSpeed > 0)
        {
            pos.x = -farXPos;
        }
        else if (pos.x < - farXPos && moveSpeed < 0)
        {
            pos.x = farXPos;
        }

        this.transform.localPosition = pos;
    }
}
