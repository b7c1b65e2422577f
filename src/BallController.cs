/*
 * Keeps a physics ball's state for the match: each frame it ray-casts down to set the grounded
 * flag that the match logic reads, plays a bump sound on hard hits, and tints its lights and trail
 * in a colour that cars set on contact. The lights blink white from Start onward, and ResetBall
 * returns the ball to the spot where it began.
 */
using System.Collections;
using UnityEngine;

public class BallController : MonoBehaviour
{
    public bool GetIsGrounded { get { return isGrounded; } }
    public bool GetIsTouchingPlayer { get { return isTouchingPlayer; } }

    public LayerMask groundLayer;

    public SpriteRenderer lights;
    public Color lightsColor = Color.white;
    private AudioSource ballSound;

    private Vector3 startPos;
    private Rigidbody2D rig;
    private TrailRenderer trail;
    private Collider2D col;

    private bool isGrounded;
    private bool isTouchingPlayer;

    private void Start()
    {
        startPos = transform.position;
        rig = GetComponent<Rigidbody2D>();
        trail = GetComponent<TrailRenderer>();
        col = GetComponent<Collider2D>();
        ballSound = GetComponent<AudioSource>();

        // The trail must be fetched before this call, since SetLightsColor writes the trail's
        // start colour.
        SetLightsColor(lightsColor);

        StartCoroutine(BlinkLights());
    }

    private void Update()
    {
        // Check if grounded
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.down, col.bounds.extents.y + 0.1f, groundLayer);
        // The ray runs from the centre for half the collider height plus 0.1, so the ball counts
        // as grounded when ground lies within 0.1 units of its lowest bound.
        if (hit.collider != null)
        {
            isGrounded = true;
        }
        else
        {
            isGrounded = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Play bump sound effect when collision is over certain speed
        if (other.relativeVelocity.magnitude > 5)
        {
            // A relative speed above 5 units per second, for example a 6 unit/s impact, triggers
            // the sound, and gentler touches stay silent.
            ballSound.Play();
        }
    }

    public void ResetBall()
    {
        // Disable physics temporarily
        rig.constraints = RigidbodyConstraints2D.FreezeAll;
        
        // Reset velocity
        rig.velocity = Vector2.zero;

        // Reset rotation
        transform.rotation = Quaternion.identity;

        // Move to starting location
        transform.position = startPos;

        // Reenable physics
        rig.constraints = RigidbodyConstraints2D.None;

        // Reset lights to white
        SetLightsColor(Color.white);

        // Clear trail
        trail.Clear();
    }

    /// <summary>
    /// Stores the colour as well as showing it, so the blink loop returns to it after each white
    /// flash.
    /// </summary>
    public void SetLightsColor(Color color)
    {
        lightsColor = color;
        lights.color = lightsColor;
        trail.startColor = lightsColor;
    }

    private IEnumerator BlinkLights()
    {
        while (true)
        {
            // Each cycle holds the colour for 1.5 s, flashes white for 0.1 s, and repeats for as
            // long as the coroutine runs.
            yield return new WaitForSeconds(1.5f);
            lights.color = Color.white;
            yield return new WaitForSeconds(0.1f);
            lights.color = lightsColor;
        }
    }
}
