/*
 * Acts as the trigger on a goal mouth. When a Ball-tagged collider enters, it plays the explosion,
 * shake and sound, credits the opposing team through the GameMaster if one is linked, and sends
 * the ball back to its start.
 */
using UnityEngine;

public class Goal : MonoBehaviour {

    public bool isRightSide;
    public ParticleSystem goalExplosion;
    public GameMaster gameMaster;

    private AudioSource goalSound;

    private void Start()
    {
        goalSound = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ball") 
        {
            // Play explosion and screen shake
            goalExplosion.Stop();
            goalExplosion.Play();
            Camerashake.cameraShake.StartShake(2, 1);
            goalSound.Play();

            // Update score
            if(gameMaster != null)
            {
                if (isRightSide)
                {
                    // A ball in the right-side goal scores for the left team.
                    gameMaster.AddGoalLeft();
                }
                else 
                {
                    gameMaster.AddGoalRight();
                }
            }

            // Reset ball
            other.GetComponent<BallController>().ResetBall();
        }
    }
}
