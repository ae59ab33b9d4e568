using System.Collections;
using UnityEngine;

/// <summary>
/// The state of the game scene: starts the world and holds the current run.
/// </summary>
public class VerticalWorldState : MonoBehaviour
{
    public static VerticalWorldState instance;

    public RunStats _currentRunStats = new RunStats();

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
        PersistentGameManager.Instance.CurrentState = GameState.Playing;
        yield break;
    }
}
