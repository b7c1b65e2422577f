/*
 * Checks the camera resolution script and the display label against set monitor and window sizes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CameraResolutionTests
{
    public CameraResolutionTests()
    {
        // xUnit runs this before each test, so each one starts from a reset world.
        World.Reset();
    }

    static Camera Start(int monitorWidth, int monitorHeight, int width, int height)
    {
        SceneManager.LoadScene("Test");
        Screen.currentResolution = new Resolution { width = monitorWidth, height = monitorHeight };
        Screen.width = width;
        Screen.height = height;
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraResolution>();
        World.Run(1 / 60f);
        return camera.GetComponent<Camera>();
    }

    [Fact]
    public void AsksForTheBuildSizeOnAnotherMonitor()
    {
        Start(1920, 1080, 1920, 1080);
        World.Run(1 / 60f);

        // On a 1920x1080 monitor the script asks for a 1280x720 window, which shows after a second
        // frame.
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
    }

    [Fact]
    public void CentresA16By9ViewWithBars()
    {
        Rect letterbox = Start(1280, 720, 1280, 960).rect;
        // A 16:9 view 1280 wide is 720 tall, which is 0.75 of 960 and leaves bars of 0.125 above
        // and below.
        Assert.Equal(new[] { 0, 0.125f, 1, 0.75f }, new[] { letterbox.x, letterbox.y, letterbox.width, letterbox.height });

        Rect pillarbox = Start(1280, 720, 2560, 720).rect;
        // A 16:9 view 720 tall is 1280 wide, half of 2560, so it starts at x 0.25; on a 1280x720
        // monitor the window keeps its size.
        Assert.Equal(new[] { 0.25f, 0, 0.5f, 1 }, new[] { pillarbox.x, pillarbox.y, pillarbox.width, pillarbox.height });
        Assert.Equal(2560, Screen.width);
    }
}

public class DisplaySettingsTests
{
    [Fact]
    public void ShowsFrameTimeAndMonitorResolutionWhilePaused()
    {
        World.Reset();
        Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        new GameObject("Display").AddComponent<DisplaySettings>();
        Time.timeScale = 0;

        World.Run(3);

        // Though time is stopped, the label reports 1000/60, or 16.7 ms, per frame.
        Assert.Equal(new[] { "16.7 ms (60 fps) - 1920x1080" }, GUI.labels);
    }
}
