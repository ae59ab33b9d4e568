using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

/// <summary>
/// The state of the game scene: starts the world and holds the current run.
/// </summary>
public class VerticalWorldState : MonoBehaviour
{
    public static VerticalWorldState instance;

    public RunStats _currentRunStats = new RunStats();
    public ProCamera2DCinematics _failKillEnemiesCinematic;
    public ProCamera2DCinematics _showKillEnemiesCompleteCinematic;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Starts a new run in the world: the game is then playing.
    /// </summary>
    public IEnumerator InitializeGame()
    {
        _currentRunStats = new RunStats();
        _currentRunStats.CurrentRunData.HasClearedBasecamp = PersistentGameManager.Instance.GetHasClearedBasecamp();
        Sherpa campGuide = FindObjectOfType<Sherpa>();
        if (campGuide != null)
        {
            campGuide.Init(new TSRandom(Random.Range(0, int.MaxValue)));
        }
        PersistentGameManager.Instance.CurrentState = GameState.Playing;
        yield break;
    }

    /// <summary>
    /// Throws the ball up off the bar at the speed for the time given, back towards the world above.
    /// </summary>
    public void BallReturnToVerticalWorldLaunch(float speed, float duration)
    {
        StartCoroutine(BallLaunchRoutine(speed, duration));
    }

    private IEnumerator BallLaunchRoutine(float speed, float duration)
    {
        Ball ball = Ball.instance;
        ball.BeginFlightKnockup();
        ball._rigidbody2D.velocity = new Vector2(0f, speed);
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            yield return null;
            ball.transform.position += new Vector3(0f, speed * Time.deltaTime, 0f);
        }
        ball._rigidbody2D.velocity = Vector2.zero;
    }
}
