/*
 * Plays matches in a fresh arena and steps whole 1/60 s frames, placing the ball in a goal or on
 * the field by hand. Each test reads the countdown text, timer, score labels, car constraints and
 * active scene. Shown gives null whenever the countdown text is hidden, so Assert.Null means
 * nothing is on show.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameMasterTests
{
    GameMaster gameMaster = World.Arena();

    // The countdown or announcement, when it is shown.
    string Shown()
    {
        return gameMaster.textCountdown.enabled ? gameMaster.textCountdown.text : null;
    }

    RigidbodyConstraints2D Frozen(CarController car)
    {
        return car.GetComponent<Rigidbody2D>().constraints;
    }

    [Fact]
    public void AMatchIsWonAndGoesBackToTheMainMenu()
    {
        World.Run(1 / 60f);
        Assert.Equal("3", Shown());
        Assert.Equal("2:00", gameMaster.textTimer.text);
        // The right car starts with 100/3 boost, shown as 33.
        Assert.Equal("33", GameObject.Find("CarRightBoost").GetComponent<TextMeshPro>().text);
        World.Run(1);
        Assert.Equal("2", Shown());
        World.Run(1);
        Assert.Equal("1", Shown());
        // The cars stay frozen until GO!, which comes a little after three seconds.
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Frozen(gameMaster.carLeft));
        World.Run(1.1f);
        Assert.Equal("GO!", Shown());
        Assert.Equal(RigidbodyConstraints2D.None, Frozen(gameMaster.carLeft));
        Assert.Equal(RigidbodyConstraints2D.None, Frozen(gameMaster.carRight));
        World.Run(2);
        Assert.Null(Shown());
        Assert.Equal("1:57", gameMaster.textTimer.text);

        gameMaster.ball.transform.position = new Vector3(15, 1);
        // A ball at x 15 is in the right goal and scores for blue; 118 s more run the two-minute
        // clock out, so blue wins.
        World.Run(118);
        Assert.Equal("WINNER\nBLUE", Shown());
        Assert.Equal("0:00", gameMaster.textTimer.text);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Frozen(gameMaster.carRight));
        // The return to the main menu comes between 4.8 and 5.1 s after the win.
        World.Run(4.8f);
        Assert.Equal("Arena_Small", SceneManager.GetActiveScene().name);
        World.Run(0.3f);
        Assert.Equal("Menu_Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ATieGoesToOvertimeAndTheNextGoalWins()
    {
        World.Run(10);
        gameMaster.carLeft.transform.position = new Vector3(-3, 0.5f);
        gameMaster.ball.transform.position = new Vector3(3, 0.5f);

        // About 123.5 s in all takes the clock past 2:00 with no goal scored, which brings
        // overtime.
        World.Run(113.5f);
        Assert.Equal("OVERTIME", Shown());
        Assert.Equal(new Vector3(0, 0.5f), gameMaster.ball.transform.position);
        Assert.Equal(new Vector3(-8, 0.5f), gameMaster.carLeft.transform.position);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Frozen(gameMaster.carLeft));
        // Overtime resets ball and cars, waits two seconds, then runs the countdown again, after
        // which the clock counts up with a plus sign.
        World.Run(2);
        Assert.Equal("3", Shown());
        World.Run(3);
        Assert.Equal("GO!", Shown());
        Assert.Equal("+0:00", gameMaster.textTimer.text);
        Assert.Equal(RigidbodyConstraints2D.None, Frozen(gameMaster.carLeft));
        World.Run(5);
        Assert.Equal("+0:05", gameMaster.textTimer.text);

        gameMaster.ball.transform.position = new Vector3(-15, 1);
        World.Run(2 / 60f);
        // In overtime the first goal ends the match at once.
        Assert.Equal("WINNER\nORANGE", Shown());
    }

    [Fact]
    public void TheTimeRunsOutOnlyWithTheBallOnTheGround()
    {
        gameMaster.ball.transform.position = new Vector3(15, 1);
        World.Run(3);
        gameMaster.ball.transform.position = new Vector3(3, 5);
        // With the ball held up at (3, 5) the match goes on past 0:00 and no winner is shown.
        World.Run(121);
        Assert.Equal("0:00", gameMaster.textTimer.text);
        Assert.Null(Shown());

        gameMaster.ball.transform.position = new Vector3(3, 0.5f);
        World.Run(2 / 60f);
        // Once the ball is back on the ground, the match ends within two frames.
        Assert.Equal("WINNER\nBLUE", Shown());
    }
}

public class GoalTests
{
    GameMaster gameMaster = World.Arena();
    /// <summary>
    /// Field initializers run in order, so the arena exists before GoalRight is looked up.
    /// </summary>
    Goal right = GameObject.Find("GoalRight").GetComponent<Goal>();

    [Fact]
    public void ABallInAGoalScoresForTheOtherTeam()
    {
        World.Run(1 / 60f);
        gameMaster.ball.transform.position = new Vector3(15, 1);
        gameMaster.ball.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 1);
        World.Run(1 / 60f);
        Assert.Equal("1", gameMaster.textGoalsLeft.text);
        Assert.Equal("0", gameMaster.textGoalsRight.text);
        Assert.True(right.goalExplosion.isPlaying);
        Assert.True(right.GetComponent<AudioSource>().isPlaying);
        // The camera has left its rest spot at (0, 5, -10), so the goal shook it.
        Assert.NotEqual(new Vector3(0, 5, -10), Camera.main.transform.position);
        Assert.Equal(new Vector3(0, 0.5f), gameMaster.ball.transform.position);
        Assert.Equal(Vector2.zero, gameMaster.ball.GetComponent<Rigidbody2D>().velocity);

        gameMaster.ball.transform.position = new Vector3(-15, 1);
        World.Run(1 / 60f);
        Assert.Equal("1", gameMaster.textGoalsRight.text);
        Assert.Equal(new Vector3(0, 0.5f), gameMaster.ball.transform.position);
    }

    [Fact]
    public void ACarInAGoalDoesNothing()
    {
        World.Run(1 / 60f);
        gameMaster.carRight.transform.position = new Vector3(15, 1);
        World.Run(1 / 60f);
        Assert.Equal("0", gameMaster.textGoalsLeft.text);
        Assert.False(right.goalExplosion.isPlaying);
    }

    [Fact]
    public void InFreeplayTheBallGoesBackUnscored()
    {
        // Without a GameMaster the goal acts as in freeplay and puts the ball back in the middle
        // unscored.
        right.gameMaster = null;
        World.Run(1 / 60f);
        gameMaster.ball.transform.position = new Vector3(15, 1);
        World.Run(1 / 60f);
        Assert.Equal("0", gameMaster.textGoalsLeft.text);
        Assert.Equal(new Vector3(0, 0.5f), gameMaster.ball.transform.position);
    }
}
