/*
 * Checks three motion scripts on bare objects in an empty scene, stepping whole 1/60 s frames with
 * World.Run. The camera shakes about its start spot, the cloud drifts and wraps between -farXPos
 * and farXPos, and the hint box bobs away and back.
 */
using UnityEngine;
using Xunit;

public class CamerashakeTests
{
    [Fact]
    public void ShakesAroundTheStartAndPutsTheCameraBack()
    {
        World.Reset();
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<Camerashake>();
        World.Run(1 / 60f);

        // Still 1 strong when the second runs out.
        Camerashake.cameraShake.StartShake(1, 2);
        Vector3 shaken = camera.transform.position;
        Assert.NotEqual(new Vector3(0, 5, -10), shaken);
        // Each axis may stray up to 2 from the start at (0, 5).
        Assert.InRange(shaken.x, -2, 2);
        Assert.InRange(shaken.y, 3, 7);

        World.Run(1.1f);
        Assert.Equal(new Vector3(0, 5, -10), camera.transform.position);
    }
}

public class Scenery_CloudTests
{
    [Fact]
    public void MovesAtItsSpeedAndWrapsOnTheEdgeItMovesToward()
    {
        World.Reset();
        Scenery_Cloud cloud = new GameObject("Cloud").AddComponent<Scenery_Cloud>();
        cloud.moveSpeed = 6;
        cloud.farXPos = 10;

        World.Run(1);
        Assert.Equal(6, cloud.transform.localPosition.x, 3);

        cloud.transform.localPosition = new Vector3(9.95f, 2);
        World.Run(1 / 60f);
        // A 0.1 step from 9.95 passes 10, so the cloud jumps to the far edge at -10.
        Assert.Equal(new Vector3(-10, 2), cloud.transform.localPosition);

        cloud.moveSpeed = -6;
        World.Run(1 / 60f);
        // Moving left from -10, the cloud wraps to the right edge instead.
        Assert.Equal(10, cloud.transform.localPosition.x);

        // Beyond the far edge and moving away from it, the cloud is left where it is.
        cloud.transform.localPosition = new Vector3(12, 2);
        World.Run(1 / 60f);
        Assert.Equal(11.9f, cloud.transform.localPosition.x, 3);
    }
}

public class HintBoxTests
{
    [Fact]
    public void BobsAwayInItsDirectionAndBack()
    {
        World.Reset();
        HintBox hint = new GameObject("Hint").AddComponent<HintBox>();
        hint.transform.position = new Vector3(1, 2);
        hint.hintBoxDirection = HintBox.HintBoxDirection.Left;
        // Half a bounce a second: out by bounceDistance at 1 second, back at 2.
        hint.bounceSpeed = (float)System.Math.PI;
        World.Run(1 / 60f);

        World.Run(1);
        // From x 1 to -2 is three units out to the left, with y unchanged.
        Assert.Equal(-2, hint.transform.position.x, 3);
        Assert.Equal(2, hint.transform.position.y);
        World.Run(1);
        Assert.Equal(1, hint.transform.position.x, 3);
    }
}
