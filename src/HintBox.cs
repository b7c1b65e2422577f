/*
 * Bobs an object back and forth from where it started, along one of four directions chosen in the
 * Inspector.
 */
using UnityEngine;

public class HintBox : MonoBehaviour
{

    public enum HintBoxDirection
    {
        Up = 0,
        Down,
        Left,
        Right
    }
    public HintBoxDirection hintBoxDirection;

    public float bounceDistance = 3;
    public float bounceSpeed = 1;

    private Vector3 direction;
    private Vector3 startPos;
    private float initializationTime;

    private void Start()
    {
        startPos = transform.position; 
        initializationTime = Time.timeSinceLevelLoad;
    }

    private void Update()
    {
        // The absolute sine keeps the offset between 0 and bounceDistance, so the box leaves its
        // start and returns without crossing it; with bounceSpeed 1 each bounce lasts 2π, about
        // 6.3 s. Subtracting the start time makes the motion begin at the rest point.
        float amount = Mathf.Abs(Mathf.Sin((Time.timeSinceLevelLoad - initializationTime) * (bounceSpeed / 2)) * bounceDistance);
        Vector3 finalPos = startPos;

        if (hintBoxDirection == HintBoxDirection.Up)
        {
            finalPos.y += amount;
        }
        else if (hintBoxDirection == HintBoxDirection.Down)
        {
            finalPos.y -= amount;
        }
        else if (hintBoxDirection == HintBoxDirection.Left)
        {
            finalPos.x -= amount;
        }
        else if (hintBoxDirection == HintBoxDirection.Right)
        {
            finalPos.x += amount;
        }

        transform.position = finalPos;
    }
}
