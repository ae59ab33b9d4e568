/*
 * Keeps a mineral count on the last instance to wake. AddMineralWorth adds to the count with no
 * lower or upper bound checked, and ResetScore overwrites it.
 */
using UnityEngine;

/// <summary>
/// The minerals the player carries.
/// </summary>
public class MineralScoreManager : MonoBehaviour
{
    private static MineralScoreManager _instance;
    public static MineralScoreManager Instance { get { return _instance; } }

    private int _mineralScore;
    public int MineralScore { get { return _mineralScore; } }

    private void Awake()
    {
        _instance = this;
    }

    public void AddMineralWorth(int worth)
    {
        _mineralScore += worth;
    }

    public void ResetScore(int score)
    {
        _mineralScore = score;
    }
}
