using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Draws a full-screen texture whose alpha changes over time. It fades in, waits, fades out and
/// then loads the main menu.
/// </summary>
public class FadeTransition : MonoBehaviour
{

    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.8f;
    public float waitTime = 3f;

    private int drawDepth = -1000;
    /// <summary>
    /// Starts fully covered, and fadeDir -1 fades the cover away from the first frame.
    /// </summary>
    private float alpha = 1;
    private int fadeDir = -1;

    void OnEnable()
    {
        // Fades the cover away again after each scene load, until OnDisable removes the handler.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(FadeOut());
    }

    void OnGUI()
    {
        // OnGUI can be called several times per frame, so the fade moves on the repaint only,
        // at fadeSpeed per second.
        if (Event.current.type == EventType.Repaint)
        {
            alpha += fadeDir * fadeSpeed * Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);
        }

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        // Depth -1000 puts the texture above other GUI.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);

    }

    /// <summary>
    /// Direction 1 covers the screen and -1 uncovers it. Returns fadeSpeed so callers can work out
    /// how long it takes.
    /// </summary>
    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return (fadeSpeed);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        BeginFade(-1);
    }

    private IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(waitTime);
        BeginFade(1);

        // Clamp01 makes alpha reach exactly 1, so this loop ends.
        while (alpha != 1)
        {
            yield return null;
        }

        SceneManager.LoadScene("Menu_Main");
    }
}
