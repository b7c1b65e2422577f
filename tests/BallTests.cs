/*
 * Checks the ball and a boost pad in an arena built by World.Arena: each test moves the ball or a
 * car by hand and steps whole 1/60 s frames. It then reads the ball's grounding, bump sound and
 * colours, or the pad's sprite and the cars' boost.
 */
using UnityEngine;
using Xunit;

public class BallControllerTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this initializer gives every test a fresh
    /// arena.
    /// </summary>
    GameMaster gameMaster = World.Arena();

    BallController Ball()
    {
        // One frame runs before the ball is handed out, so the ball has been through one update
        // before a test reads it.
        World.Run(1 / 60f);
        return gameMaster.ball;
    }

    [Fact]
    public void IsGroundedOnlyOverTheGroundLayer()
    {
        BallController ball = Ball();
        Assert.True(ball.GetIsGrounded);

        // On the roof of a car, which is not on the ground layer.
        ball.transform.position = new Vector3(-8, 1.5f);
        World.Run(1 / 60f);
        Assert.False(ball.GetIsGrounded);
    }

    [Fact]
    public void BumpsAudiblyOnlyOnAHardHit()
    {
        BallController ball = Ball();
        AudioSource sound = ball.GetComponent<AudioSource>();

        ball.transform.position = new Vector3(0, 0.7f);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -4);
        // A drop at 4 a second stays quiet while one at 6 plays, so the hard-hit threshold lies
        // between those speeds.
        World.Run(4 / 60f);
        Assert.False(sound.isPlaying);

        ball.transform.position = new Vector3(0, 0.7f);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -6);
        World.Run(3 / 60f);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void TakesTheColourOfTheCarThatTouchesItUntilReset()
    {
        BallController ball = Ball();
        // One unit left of the ball's rest spot at (0, 0.5), the left car touches the ball within
        // the frame.
        gameMaster.carLeft.transform.position = new Vector3(-1, 0.5f);
        World.Run(1 / 60f);
        Assert.Equal(gameMaster.carLeft.carColor, ball.lights.color);
        Assert.Equal(gameMaster.carLeft.carColor, ball.GetComponent<TrailRenderer>().startColor);

        ball.transform.position = new Vector3(5, 3);
        ball.transform.rotation = Quaternion.Euler(0, 0, 40);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 2);
        ball.ResetBall();
        Assert.Equal(new Vector3(0, 0.5f), ball.transform.position);
        Assert.Equal(0, ball.transform.rotation.eulerAngles.z);
        Assert.Equal(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(Color.white, ball.lights.color);
        Assert.Equal(Color.white, ball.GetComponent<TrailRenderer>().startColor);
    }
}

public class BoostPadTests
{
    [Fact]
    public void GivesACarBelowFullItsBoostThenRestsForItsDisableTime()
    {
        GameMaster gameMaster = World.Arena();
        BoostPad pad = GameObject.Find("BoostPad").GetComponent<BoostPad>();
        SpriteRenderer sprite = pad.GetComponent<SpriteRenderer>();
        gameMaster.ball.transform.position = new Vector3(-12, 0.5f);
        World.Run(1 / 60f);
        Assert.Same(pad.spriteEnabled, sprite.sprite);

        gameMaster.carLeft.transform.position = new Vector3(-12, 0.5f);
        World.Run(1 / 60f);
        Assert.Equal(100, gameMaster.carLeft.GetBoostAmount);
        Assert.Same(pad.spriteDisabled, sprite.sprite);

        gameMaster.carRight.transform.position = new Vector3(-12, 0.5f);
        // The pad went off one frame into the test, when the left car took it; the right car gets
        // nothing after 9.9 s but is filled after 10.1 s, so the disable time lies between those.
        World.Run(9.9f);
        Assert.Equal(100 / 3f, gameMaster.carRight.GetBoostAmount);
        World.Run(0.2f);
        Assert.Equal(100, gameMaster.carRight.GetBoostAmount);

        // Both cars full: once back on, the pad stays on.
        World.Run(10.1f);
        Assert.Same(pad.spriteEnabled, sprite.sprite);
    }
}
