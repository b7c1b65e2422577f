/*
 * Holds a reference to a car and has no behaviour of its own.
 */
using UnityEngine;

public class BoostMeter : MonoBehaviour {

    public CarController car;
}
