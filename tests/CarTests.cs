/*
 * Drives the two cars of a fresh arena through Input values and touches, and steps whole 1/60 s
 * frames. It checks wheel motors, jump and dodge velocities, recovery spin and boost drain. For
 * about the first three seconds the cars ignore input, so most tests first run 3.1 s.
 */
using UnityEngine;
using Xunit;

public class CarControllerTests
{
    GameMaster gameMaster = World.Arena();

    Rigidbody2D Body(CarController car)
    {
        return car.GetComponent<Rigidbody2D>();
    }

    // Runs the first frame with Jump pressed, the rest with it let go.
    static void Jump(float seconds)
    {
        Input.SetButton("Jump", true);
        World.Run(1 / 60f);
        Input.SetButton("Jump", false);
        // World.Run rounds to whole frames, so Jump(2 / 60f) is one frame pressed and one
        // released, and Jump(1 / 60f) is the pressed frame only.
        World.Run(seconds - 1 / 60f);
    }

    [Fact]
    public void TheAxisDrivesBothWheelsOnceTheCarIsEnabled()
    {
        CarController car = gameMaster.carLeft;
        Input.SetAxis("Horizontal", 0.5f);
        Input.SetButton("Boost", true);
        // During the countdown the axis, Boost and Jump change nothing: no motor, no motion, and
        // the starting 100/3 boost stays unspent.
        Jump(1);
        Assert.False(car.wheelFront.useMotor);
        Assert.Equal(Vector2.zero, Body(car).velocity);
        Assert.Equal(100 / 3f, car.GetBoostAmount);

        Input.SetButton("Boost", false);
        World.Run(2.1f);
        Assert.True(car.wheelFront.useMotor);
        Assert.True(car.wheelBack.useMotor);
        // Half the axis gives 500, half of the 1000 that a full touch press gives in the touch
        // test below.
        Assert.Equal(500, car.wheelFront.motor.motorSpeed);
        Assert.Equal(500, car.wheelBack.motor.motorSpeed);
    }

    [Fact]
    public void JumpsOnTheGroundThenDodgesOnceInTheAir()
    {
        CarController car = gameMaster.carLeft;
        World.Run(3.1f);
        Jump(0.5f);
        Assert.Equal(new Vector2(0, 3.5f), Body(car).velocity);
        Assert.Same(car.clipJumpGround, car.soundJump.clip);

        Input.SetAxis("Horizontal", 1);
        Jump(2 / 60f);
        // The air jump with the axis at 1 adds 3.5 up and 3.5 sideways to the ground jump's (0,
        // 3.5), plus a clockwise spin.
        Assert.Equal(new Vector2(3.5f, 7), Body(car).velocity);
        Assert.True(Body(car).angularVelocity < -12);
        Assert.Same(car.clipJumpExtra, car.soundJump.clip);

        Input.SetAxis("Horizontal", 0);
        Jump(2 / 60f);
        // A second air jump leaves the velocity as it was, so only one is allowed.
        Assert.Equal(new Vector2(3.5f, 7), Body(car).velocity);
    }

    [Fact]
    public void NoExtraJumpIsLeftAfterTheTimer()
    {
        World.Run(3.1f);
        Jump(1.6f);
        Jump(2 / 60f);
        // 1.6 s after leaving the ground the extra jump is gone, so its timer runs out before
        // then.
        Assert.Equal(new Vector2(0, 3.5f), Body(gameMaster.carLeft).velocity);

        // Set down and jumping again within the first jump's timer, the new jump's timer counts.
        gameMaster.carLeft.ResetCar();
        Jump(1);
        gameMaster.carLeft.ResetCar();
        Jump(1);
        Jump(1 / 60f);
        // Two seconds after the first jump but one second after the second, the extra jump still
        // adds 3.5, reaching 7.
        Assert.Equal(new Vector2(0, 7), Body(gameMaster.carLeft).velocity);
    }

    [Fact]
    public void UpsideDownOnTheGroundJumpRecovers()
    {
        CarController car = gameMaster.carLeft;
        World.Run(3.1f);
        car.transform.rotation = Quaternion.Euler(0, 0, 180);
        Jump(1 / 60f);
        Assert.Equal(4.5f, Body(car).velocity.y, 4);
        Assert.Equal(-10.5f, Body(car).angularVelocity, 4);
    }

    [Fact]
    public void BoostPushesAlongTheFacingAndDrainsToEmpty()
    {
        CarController car = gameMaster.carLeft;
        World.Run(3.1f);
        Input.SetButton("Boost", true);
        World.Run(0.5f);
        Assert.True(Body(car).velocity.x > 0);
        // Half a second of boost takes 100/3 down to 100/6, a drain of about 33 a second; the
        // label shows 16, the whole part of 16.7.
        Assert.Equal(100 / 6f, car.GetBoostAmount, 1);
        Assert.Equal("16", GameObject.Find("CarLeftBoost").GetComponent<TMPro.TextMeshPro>().text);
        Assert.True(car.boostTrail.isPlaying);
        Assert.True(car.soundBoost.isPlaying);

        // At that rate the remaining 100/6 lasts another half second, so 0.6 s empties it and
        // stops the trail and the sound.
        World.Run(0.6f);
        Assert.Equal(0, car.GetBoostAmount);
        Assert.False(car.boostTrail.isPlaying);
        Assert.False(car.soundBoost.isPlaying);
    }

    [Fact]
    public void TouchButtonsDriveJumpAndBoostTheOrangeCar()
    {
        CarController car = gameMaster.carRight;
        // The buttons' places on a 1280x720 screen through the camera at rest.
        Vector2 left = new Vector2(64, 36);
        Vector2 right = new Vector2(208, 36);
        Vector2 jump = new Vector2(1072, 36);
        Vector2 boost = new Vector2(1216, 36);

        Input.touches = new[] { new Touch { position = left, phase = TouchPhase.Stationary } };
        World.Run(1 / 60f);
        Assert.False(car.wheelFront.useMotor);
        World.Run(3.1f);
        Assert.Equal(-1000, car.wheelFront.motor.motorSpeed);
        Input.touches = new[] { new Touch { position = right, phase = TouchPhase.Stationary } };
        World.Run(1 / 60f);
        Assert.Equal(1000, car.wheelBack.motor.motorSpeed);

        Input.touches = new[] { new Touch { position = jump, phase = TouchPhase.Began } };
        World.Run(1 / 60f);
        Input.touches = new[] { new Touch { position = jump, phase = TouchPhase.Stationary } };
        World.Run(1 / 60f);
        Assert.Equal(new Vector2(0, 3.5f), Body(car).velocity);

        Input.touches = new[] { new Touch { position = boost, phase = TouchPhase.Began } };
        World.Run(1 / 60f);
        Input.touches = new[] { new Touch { position = boost, phase = TouchPhase.Stationary } };
        World.Run(0.5f);
        // The right car boosts toward negative x, the opposite way from the left car.
        Assert.True(Body(car).velocity.x < 0);
        Assert.True(car.GetBoostAmount < 20);
        Assert.True(car.boostTrail.isPlaying);
        Input.touches = new[] { new Touch { position = boost, phase = TouchPhase.Ended } };
        World.Run(1 / 60f);
        Assert.False(car.boostTrail.isPlaying);
    }
}
