/*
 * Draws a small readout of frame time, frame rate and screen resolution in the top-left corner.
 */
using UnityEngine;
using System;

public class DisplaySettings : MonoBehaviour
{
    private float deltaTime = 0f;
    Vector2 screenRes;

    void Start()
    {
        screenRes = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);
    }

    void Update()
    {
        // Moves a tenth of the way toward each new unscaled frame time, which smooths the readout
        // and ignores any pause.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int width = Screen.width, height = Screen.height;
        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, width, height * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // Text is 2% of screen height; at 720 that is 14 px, because the integer division drops
        // the fraction.
        style.fontSize = height * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = System.String.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        text += " - " + screenRes.x + "x" + screenRes.y;
        GUI.Label(rect, text, style);
    }
}
