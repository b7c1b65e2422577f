/*
 * Shakes the object it sits on, reached through a static field set in Awake, so other scripts can
 * call StartShake from their Start onward. StartShake stops any running shake first, so a new
 * shake replaces the old one rather than adding to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Camerashake : MonoBehaviour
{

    public static Camerashake cameraShake;

    private Vector3 originalPos;

    private void Awake()
    {
        cameraShake = this;
    }

    private void Start()
    {
        originalPos = this.transform.position;
    }

    public void StartShake(float shakeTime, float magnitude)
    {
        StopAllCoroutines();
        StartCoroutine(Shake(shakeTime, magnitude));
    }

    private IEnumerator Shake(float shakeTime, float magnitude)
    {
        while (shakeTime > 0)
        {
            float offsetX = Random.Range(-1f, 1f) * magnitude;
            float offsetY = Random.Range(-1f, 1f) * magnitude;

            transform.position = originalPos + new Vector3(offsetX, offsetY);

            shakeTime = Mathf.Clamp(shakeTime - Time.deltaTime, 0f, Mathf.Infinity);
            // Magnitude drops by one per second alongside the time, so StartShake(2, 1) stops
            // moving after one second and holds still at the original position for the rest.
            magnitude = Mathf.Clamp(magnitude - Time.deltaTime, 0f, Mathf.Infinity);

            yield return null;
        }

        transform.localPosition = originalPos;
    }
}
