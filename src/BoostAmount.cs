/*
 * Shows the linked car's boost as a whole number, rounded down each frame, so 33.3 shows as 33.
 */
using UnityEngine;
using TMPro;

public class BoostAmount : MonoBehaviour {

    public CarController car;
    private TextMeshPro boostAmount;

    void Start () 
    {
        boostAmount = GetComponent<TextMeshPro>();
    }
	
	void Update ()
    {
        boostAmount.text = Mathf.Floor(car.GetBoostAmount).ToString();
	}
}
