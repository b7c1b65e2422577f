/*
 * Drives one car from touch buttons or from Input Manager axes, chosen by isControllerEnabled.
 * Each frame Update rebuilds the input flags from scratch, then turns them into wheel motor speed,
 * jumps, air rotation and boost, and finally caps the spin rate. Boost pads add to the shared tank
 * through AddBoost while Update drains it, and DisableCar gates both the body and the inputs.
 */
using System.Collections;
using UnityEngine;

public class CarController : MonoBehaviour
{
    public float GetMaxBoost { get { return maxBoost; } }
    public float GetBoostAmount { get { return boostAmount; } }

    /// <summary>
    /// Clamps to 0..maxBoost, so 80 plus 100 with a max of 100 gives 100; if boost is held, the
    /// trail and sound restart at once.
    /// </summary>
    public void AddBoost(float value)
    {
        boostAmount += value;
        boostAmount = Mathf.Clamp(boostAmount, 0, maxBoost);

        if (isButtonBoost)
        {
            boostTrail.Stop();
            boostTrail.Play();
            soundBoost.Play();
        }
    }

    /// <summary>
    /// carDirection, held in -1..1, signs the boost push along the car's right and also the boost
    /// and recovery torques.
    /// </summary>
    [Header("Car Variables")]
    [RangeAttribute(-1, 1)]
    public int carDirection = 1;
    public Color carColor = Color.white;
    public bool startDisabled;
    public float motorSpeed = 1000f;
    public float jumpForce = 35f;
    public float airRotationTorque = 120f;
    public float dodgeTorque = 120f;
    public float maxTorque = 500f;
    public float recoveryJumpForce = 45f;
    public float recoveryJumpTorque = 105f;
    public float aerialRotationCancelTorque = 70f;
    /// <summary>
    /// Seconds after a ground jump during which the extra jump stays available.
    /// </summary>
    public float extraJumpTimer = 1.5f;
    public float boostPower = 80f;
    public float maxBoost = 100f;
    /// <summary>
    /// Seconds a full tank lasts under constant boost.
    /// </summary>
    public float boostTime = 3f;

    [Header("References")]
    public WheelJoint2D wheelFront;
    public WheelJoint2D wheelBack;
    public LayerMask groundLayer;
    public LayerMask onScreenUILayer;
    public ParticleSystem boostTrail;
    public SpriteRenderer shell;

    private Rigidbody2D rig;
    private Collider2D col;
    private Camera cam;

    [Header("Input Buttons")]
    public bool isControllerEnabled;
    public Collider2D buttonLeft;
    public Collider2D buttonRight;
    public Collider2D buttonJump;
    public Collider2D buttonBoost;

    private bool isButtonJump;
    private bool isButtonBoost;
    /// <summary>
    /// Edge flags, set only on the frame a boost press starts or ends.
    /// </summary>
    private bool isButtonBoostUp;
    private bool isButtonBoostDown;

    [Header("Sounds")]
    public AudioSource soundMotor;
    public AudioSource soundJump;
    public AudioClip clipJumpGround;
    public AudioClip clipJumpExtra;
    public AudioSource soundBoost;

    private float motorPercentage;
    /// <summary>
    /// Steering in -1..1: whole steps from touch, partial values from an analog axis.
    /// </summary>
    private float acceleration;
    private bool hasExtraJump;
    private float boostAmount;
    private Vector3 startPos;
    private bool isEnabled;

    private void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        cam = Camera.main;
        // A third of the tank, for example 33.3 of 100, which is about one second of boost at the
        // default rate.
        boostAmount = maxBoost / 3;
        startPos = transform.position;
        shell.color = carColor;

        if (startDisabled)
        {
            DisableCar();
        }
        else
        {
            EnableCar();
        }
    }

    private void Update()
    {
        // Check touch input
        if (false == isControllerEnabled)
        {
            CheckTouchInputs();
        }
        else // Check controller input
        {
            CheckControllerInputs();
        }

        // Accelerate
        if (acceleration != 0 && false == isButtonBoost)
        {
            // Enble wheel joints
            wheelFront.useMotor = true;
            wheelBack.useMotor = true;

            // Assign motor via new motor var
            JointMotor2D newMotor = wheelFront.motor;
            // Both wheels share one motor whose speed follows acceleration, so 0.5 gives 500;
            // while boost is held the motors are released even with steering input.
            newMotor.motorSpeed = motorSpeed * acceleration;
            wheelFront.motor = newMotor;
            wheelBack.motor = newMotor;

            // Play motor sound
            motorPercentage = rig.velocity.magnitude / 20f;
            // Full volume comes at 20 units/s; 10 units/s gives volume 0.5 and pitch 0.65, and
            // pitch tops out at 1 because Lerp clamps its factor.
            soundMotor.volume = motorPercentage;
            soundMotor.pitch = Mathf.Lerp(0.3f, 1, motorPercentage);
        }
        else // Stop car from accelerating
        {
            // Disable wheel joints
            wheelFront.useMotor = false;
            wheelBack.useMotor = false;

            // Stop motor sound
            soundMotor.volume = Mathf.Lerp(soundMotor.volume, 0, Time.deltaTime);
            soundMotor.pitch = Mathf.Lerp(soundMotor.pitch, 0.3f, Time.deltaTime);
        }

        Vector2 upVector = new Vector2(transform.up.x, transform.up.y);
        Vector2 rightVector = new Vector2(transform.right.x, transform.right.y);

        // Check ground collision
        RaycastHit2D downHit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), upVector, col.bounds.extents.y + 1f, groundLayer);
        // downHit casts along the car's up and upHit along its down, and only downHit is filtered
        // by groundLayer; each reaches half the collider height plus one unit.
        RaycastHit2D upHit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), -upVector, col.bounds.extents.y + 1f);

        // Is grounded
        if (downHit.collider != null)
        {
            // Jump force recovery
            if (isButtonJump)
            {
                // In this branch ground lies above the roof, for example when the car is upside
                // down; the impulse pushes along -up, away from that ground, and the torque spins
                // against carDirection.
                rig.AddForce(-upVector * recoveryJumpForce, ForceMode2D.Impulse);
                rig.AddTorque(recoveryJumpTorque * -carDirection, ForceMode2D.Impulse);
            }
        }
        else // Is in the air
        {
            // Ground touch and jump
            if (upHit.collider != null)
            {
                if (isButtonJump)
                {
                    // Jump
                    rig.AddForce(upVector * (jumpForce), ForceMode2D.Impulse);

                    // Sound
                    soundJump.clip = clipJumpGround;
                    soundJump.Play();

                    // The extra jump expires extraJumpTimer seconds after the ground jump; an
                    // earlier jump's timer stops, so it cannot end this jump's extra jump.
                    StopAllCoroutines();
                    StartCoroutine(ExtraJumpTimer());
                }
                // Granted on every frame the wheels are near a surface, with or without a press,
                // so it is spent only once the car is airborne.
                hasExtraJump = true;
            }
            // Extra jump
            else if (hasExtraJump && isButtonJump)
            {
                float directionTorque = 0;

                // Torque left/right
                if (acceleration != 0)
                {
                    // Only the sign of acceleration is kept, so -0.4 becomes -1 and a dodge has
                    // one strength at any tilt; the car spins opposite that sign and is pushed
                    // along world right times it.
                    directionTorque = acceleration / Mathf.Abs(acceleration);
                    rig.AddTorque(-directionTorque * dodgeTorque, ForceMode2D.Impulse);

                    // Jump
                    rig.AddForce(upVector * jumpForce, ForceMode2D.Impulse);
                    rig.AddForce(directionTorque * Vector2.right * jumpForce, ForceMode2D.Impulse);

                    // Play sound
                    soundJump.clip = clipJumpExtra;
                    soundJump.Play();
                }
                else // Jump without torque left/right
                {
                    // Jump
                    rig.AddForce(upVector * jumpForce, ForceMode2D.Impulse);

                    // Play sound
                    soundJump.clip = clipJumpExtra;
                    soundJump.Play();
                }

                // Disable extra jump
                hasExtraJump = false;
            }

            // Air torque
            if (upHit.collider == null)
            {
                float directionTorque = 0;
                if (acceleration != 0)
                {
                    directionTorque = acceleration / Mathf.Abs(acceleration);
                    // Applied only while upHit misses; the deltaTime*100 factor, about 1.67 at 60
                    // fps, keeps the torque per second close across frame rates.
                    rig.AddTorque(-directionTorque * airRotationTorque * (Time.deltaTime * 100f), ForceMode2D.Force);
                }
            }
        }

        // Boost
        if (boostAmount > 0)
        {
            if (isButtonBoost)
            {
                rig.AddForce(rightVector * carDirection * boostPower * (Time.deltaTime * 100), ForceMode2D.Force);
                rig.AddTorque(carDirection * aerialRotationCancelTorque * (Time.deltaTime * 100), ForceMode2D.Force);
                // Drains maxBoost/boostTime per second, so 100 over 3 s is about 33.3 per second,
                // or about 0.56 per frame at 60 fps.
                boostAmount -= (maxBoost / boostTime) * Time.deltaTime;
                boostAmount = Mathf.Clamp(boostAmount, 0, maxBoost);
            }

            if (isButtonBoostDown)
            {
                boostTrail.Stop();
                boostTrail.Play();
                soundBoost.Play();
            }

            if (isButtonBoostUp)
            {
                boostTrail.Stop();
                soundBoost.Stop();
            }
        }
        else // Stop boost
        {
            // An empty tank stops a playing trail and its sound, even while boost is held.
            if (boostTrail.isPlaying)
            {
                boostTrail.Stop();
                soundBoost.Stop();
            }
        }

        // Clamp rotation speed to prevent over rotating
        rig.angularVelocity = Mathf.Clamp(rig.angularVelocity, -maxTorque, maxTorque);
    }

    // Wait a length of time before allowing another extra jump
    private IEnumerator ExtraJumpTimer()
    {
        yield return new WaitForSeconds(extraJumpTimer);
        hasExtraJump = false;
    }

    /// <summary>
    /// Leaves the constraints at None, so a caller that wants the car held must call DisableCar
    /// afterwards; boost and input state are left untouched.
    /// </summary>
    public void ResetCar()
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
    }

    private void CheckTouchInputs()
    {
        // Reset controls
        acceleration = 0;
        // Cleared each frame, so a button counts only while a touch is on it in this frame.
        isButtonJump = false;
        isButtonBoost = false;
        isButtonBoostUp = false;
        isButtonBoostDown = false;

        if (isEnabled && Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                // Each touch is mapped to world space and tested against the UI layer; when
                // touches hit both steering buttons, the later one in the list wins.
                Vector3 pos = cam.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0));
                Vector2 touchPos = new Vector2(pos.x, pos.y);
                Collider2D hit = Physics2D.OverlapPoint(touchPos, onScreenUILayer);

                // Right button
                if (hit == buttonRight)
                {
                    acceleration = 1f;
                }
                else if (hit == buttonLeft) // Left button
                {
                    acceleration = -1f;
                }
                else if (hit == buttonBoost) // Boost button
                {
                    isButtonBoost = true;

                    if (touch.phase == TouchPhase.Began)
                    {
                        isButtonBoostDown = true;
                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        isButtonBoostUp = true;
                    }
                }
                else if (hit == buttonJump) // Jump button
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        // Jump needs a fresh touch, so holding the button fires once rather than
                        // on every frame.
                        isButtonJump = true;
                    }
                }
            }
        }
    }

    private void CheckControllerInputs()
    {
        // Reset controls
        acceleration = 0;
        isButtonJump = false;
        isButtonBoost = false;
        isButtonBoostUp = false;
        isButtonBoostDown = false;

        if (isEnabled)
        {
            // Acceleration
            acceleration = Input.GetAxis("Horizontal");

            // Boost
            if (Input.GetButton("Boost")) 
            {
                isButtonBoost = true;
            }

            // Boost down
            if (Input.GetButtonDown("Boost")) 
            {
                isButtonBoostDown = true;
            }

            // Boost up
            if (Input.GetButtonUp("Boost")) 
            {
                isButtonBoostUp = true;
            }

            // Jump
            if (Input.GetButtonDown("Jump")) 
            {
                // Fires on the press frame only, matching the touch path's one jump per press.
                isButtonJump = true;
            }
        }
    }

    public void DisableCar()
    {
        // Clearing isEnabled makes both input methods leave every flag reset, so the car ignores
        // input while frozen.
        rig.constraints = RigidbodyConstraints2D.FreezeAll;
        isEnabled = false;
    }

    public void EnableCar()
    {
        rig.constraints = RigidbodyConstraints2D.None;
        isEnabled = true;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Change light color when colliding with the ball
        if (other.collider.tag == "Ball")
        {
            // The ball keeps this car's colour until another car touches it or the ball is reset.
            other.collider.GetComponent<BallController>().SetLightsColor(carColor);
        }
    }
}
