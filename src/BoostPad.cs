/*
 * Refills a car's boost when a Player-tagged collider sits in its trigger, then goes dark for
 * disableTime seconds until a timer coroutine re-enables it.
 */
using System.Collections;
using UnityEngine;

public class BoostPad : MonoBehaviour {

    public Sprite spriteEnabled;
    public Sprite spriteDisabled;
    public float boostAmount = 100f;
    public float disableTime = 10f;

    private SpriteRenderer rend;
    private bool isDisabled;
	
    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        rend.sprite = spriteEnabled;
    }

    /// <summary>
    /// Uses the stay event rather than enter, so a car already parked on the pad is served as soon
    /// as the pad re-enables.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        // Must not be disabled
        // Must be touching the player
        if (false == isDisabled && other.tag == "Player")
        {
            // Must not be at boost max
            CarController carController = other.GetComponent<CarController>();
            // A car with a full tank leaves the pad lit and its charge unspent.
            if (carController.GetBoostAmount < carController.GetMaxBoost)
            {
                isDisabled = true;
                rend.sprite = spriteDisabled;
                carController.AddBoost(boostAmount);
                StartCoroutine(DisableTimer());
            }
        }
    }

    private IEnumerator DisableTimer()
    {
        yield return new WaitForSeconds(disableTime);
        isDisabled = false;
        rend.sprite = spriteEnabled;
    }
}
