/*
 * Runs a timed two-car match as a state machine stepped in Update. Countdown and announcement
 * coroutines set isCountdownDone when they finish, and the PreGame, OverTimeAnnouncement and
 * OverTimePreGame states wait on that flag before moving on, so the flag is cleared before each
 * wait. Goals arrive through AddGoalLeft and AddGoalRight. A tie when time runs out leads to an
 * overtime that counts up and ends on the first goal, and the end state names the winner and
 * returns to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameMaster : MonoBehaviour
{
    public BallController ball;
    public CarController carLeft;
    public CarController carRight;
    public string teamNameLeft = "BLUE";
    public string teamNameRight = "ORANGE";

    /// <summary>
    /// Match length in seconds; it counts down during play and is reused to count up from zero in
    /// overtime.
    /// </summary>
    public float timeRemaining = 120f;

    public TextMeshPro textCountdown;
    public TextMeshPro textTimer;
    public TextMeshPro textGoalsLeft;
    public TextMeshPro textGoalsRight;

    private AudioSource gameSound;
    public AudioClip clipCountdownNumber;
    public AudioClip clipCountdownGo;
    public AudioClip clipCoundownOvertime;

    public enum GameState
    {
        PreGame,
        Game,
        EndGame,
        OverTimeAnnouncement,
        OverTimePreGame,
        OverTime
    }

    private GameState gameState;
    private bool isCountdownDone;
    private bool isTimerStarted;
    /// <summary>
    /// Cleared on entering Game or OverTime so that the first frame of that state starts its GO!
    /// announcement once.
    /// </summary>
    private bool isStateStarted;
    private int goalsLeft;
    private int goalsRight;

    public void AddGoalLeft()
    {
        goalsLeft++;
        textGoalsLeft.text = goalsLeft.ToString();
    }

    public void AddGoalRight()
    {
        goalsRight++;
        textGoalsRight.text = goalsRight.ToString();
    }

    private void ScoreGoal(bool isRight)
    {
        if (isRight)
        {
            AddGoalLeft();
        }
        else
        {
            AddGoalRight();
        }
    }

    private void Start()
    {
        gameSound = GetComponent<AudioSource>();
        textCountdown.enabled = false;

        textTimer.text = GetTime(timeRemaining);
        isCountdownDone = false;
        // PreGame waits for this three-second countdown before enabling the cars.
        StartCoroutine(CountDown(3f));
        gameState = GameState.PreGame;
    }

    private void Update()
    {
        switch (gameState)
        {
            // Pregame countdown
            case GameState.PreGame:
                // Transition to game
                if (isCountdownDone)
                {
                    gameState = GameState.Game;
                    isStateStarted = false;
                    carLeft.EnableCar();
                    carRight.EnableCar();
                }
                break;

            // Actual game
            case GameState.Game:
                // State has started
                if (false == isStateStarted)
                {
                    isStateStarted = true;
                    StartCoroutine(Announcement(2, "GO!", clipCountdownGo));
                }

                // Start timer
                isTimerStarted = true;

                // Measure time left and show text
                if (isTimerStarted)
                {
                    textTimer.text = GetTime(timeRemaining);
                    // The display is written before the subtraction, so it lags one frame, and the
                    // clamp stops the clock at 0.
                    timeRemaining -= Time.deltaTime;
                    timeRemaining = Mathf.Clamp(timeRemaining, 0, Mathf.Infinity); 
                }

                // End game if time up
                if (timeRemaining == 0 && ball.GetIsGrounded)
                {
                    // Pause timer
                    isTimerStarted = false;

                    // Tied
                    if (goalsLeft == goalsRight)
                    {
                        // When time is up, play ends only once the ball is on the ground, so a
                        // ball in the air at 0:00 can still score. On a tie each car is reset
                        // before it is disabled, because ResetCar unfreezes the body.
                        ball.ResetBall();
                        carLeft.ResetCar();
                        carLeft.DisableCar();
                        carRight.ResetCar();
                        carRight.DisableCar();
                        // Cleared so that OverTimeAnnouncement waits for the 2 s OVERTIME
                        // announcement to finish.
                        isCountdownDone = false;
                        StartCoroutine(Announcement(2f, "OVERTIME", clipCoundownOvertime));
                        gameState = GameState.OverTimeAnnouncement;
                    }
                    else // Not tied, game ended
                    {
                        gameState = GameState.EndGame;
                        carLeft.DisableCar();
                        carRight.DisableCar();
                    }
                }

                break;

            // End of game
            case GameState.EndGame:
                // The left team wins only on a strictly higher count; otherwise the right team is
                // named.
                if (goalsLeft > goalsRight)
                {
                    textCountdown.text = "WINNER\n" + teamNameLeft;
                }
                else
                {
                    textCountdown.text = "WINNER\n" + teamNameRight;
                }

                textCountdown.enabled = true;
                StartCoroutine(EndGame());
                break;

            // Overtime announcement
            case GameState.OverTimeAnnouncement:
                // Transition to overtime pregame countdown
                if (isCountdownDone)
                {
                    isCountdownDone = false;
                    // After the announcement a fresh 3 s countdown runs, and OverTimePreGame waits
                    // for it.
                    StartCoroutine(CountDown(3f));
                    gameState = GameState.OverTimePreGame;
                }
                break;

            // Overtime pregame countdown
            case GameState.OverTimePreGame:
                // Transition to overtime
                if (isCountdownDone)
                {
                    gameState = GameState.OverTime;
                    isStateStarted = false;
                    carLeft.EnableCar();
                    carRight.EnableCar();
                }
                break;

            // Overtime
            case GameState.OverTime:
                // State has started
                if (false == isStateStarted)
                {
                    isStateStarted = true;
                    StartCoroutine(Announcement(2, "GO!", clipCountdownGo));
                }

                // Start timer
                isTimerStarted = true;

                // Measure time left and show text
                if (isTimerStarted)
                {
                    // Overtime shows elapsed time with a plus sign, so 15.2 s shows as +0:15.
                    textTimer.text = "+" + GetTime(timeRemaining);
                    timeRemaining += Time.deltaTime;
                    timeRemaining = Mathf.Clamp(timeRemaining, 0, Mathf.Infinity);
                }

                // Not tied, game ended
                if (goalsLeft != goalsRight)
                {
                    // The first goal in overtime breaks the tie and ends the match.
                    gameState = GameState.EndGame;
                    carLeft.DisableCar();
                    carRight.DisableCar();
                }
                break;

            default:
                break;
        }
    }

    private IEnumerator CountDown(float timeAmount)
    {
        gameSound.clip = clipCountdownNumber;

        // Only whole seconds count: 3 shows 3, then 2 and 1 a second apart with a sound each, and
        // the text hides after one more second, three seconds in all.
        int timerCount = (int)Mathf.Floor(timeAmount);
        textCountdown.text = timerCount.ToString();
        textCountdown.enabled = true;
        gameSound.Play();

        for (int i = timerCount - 1; i > 0; i--)
        {
            yield return new WaitForSeconds(1f);
            textCountdown.text = i.ToString();
            gameSound.Play();
        }

        yield return new WaitForSeconds(1f);
        textCountdown.enabled = false;
        isCountdownDone = true;
    }

    private IEnumerator Announcement(float timeAmount, string message, AudioClip sound)
    {
        gameSound.clip = sound;
        textCountdown.text = message;
        textCountdown.enabled = true;
        gameSound.Play();

        yield return new WaitForSeconds(timeAmount);
        textCountdown.enabled = false;
        // Sets the same flag as CountDown, so a state waiting on that flag also advances when an
        // announcement ends.
        isCountdownDone = true;
    }

    private string GetTime(float amountSeconds)
    {
        string minutes = Mathf.Floor(amountSeconds / 60).ToString();
        // Minutes come from the argument and seconds from the timeRemaining field; every call here
        // passes that field, and 75.4 gives 1:15.
        string seconds = Mathf.FloorToInt(timeRemaining % 60).ToString("00");
        return minutes + ":" + seconds;
    }

    private IEnumerator EndGame()
    {
        // WaitForSeconds uses scaled time, so a paused game delays the return to the menu.
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("Menu_Main");
    }
}
