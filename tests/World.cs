using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's world is global, like the engine's, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    // An empty scene on a 1280x720 monitor and window, with time running and no input.
    public static void Reset()
    {
        Screen.currentResolution = new Resolution { width = 1280, height = 720 };
        Screen.width = 1280;
        Screen.height = 720;
        Time.timeScale = 1;
        GUI.color = Color.white;
        Input.touches = new Touch[0];
        Input.SetAxis("Horizontal", 0);
        Input.SetButton("Jump", false);
        Input.SetButton("Boost", false);
        SceneManager.LoadScene("Test");
    }

    // A new Arena_Small match, built as the example builds it.
    public static GameMaster Arena()
    {
        Reset();
        return Program.BuildArena();
    }

    // Runs frames of 1/60 s for that long.
    public static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
        {
            PlayerLoop.RunFrame(1f / 60f);
        }
    }
}
