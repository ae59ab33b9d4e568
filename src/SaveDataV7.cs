/*
 * Version 7 save record: tutorial, teleporter and camp progress, milestone flags, counters,
 * mission state, options, planted upgrades and local high scores. The constructor stamps _version
 * as 7.
 */
using System.Collections.Generic;

public class SaveDataV7 : TSSaveDataVersioned
{
    public TutorialProgress _tutorialProgress;
    public TeleporterProgress _teleporterProgress;
    public CampProgress _campProgress;
    public bool _hasPickedUpMineral;
    public bool _hasSpentMineral;
    public bool _hasPlantedNightCheckpoint;
    public bool _hasClearedKillEnemiesZone;
    public bool _hasClearedBasecamp;

    public int _cumulativeDeaths;
    public int _localHighestClimb;
    public int _currentMissionNumber;
    public MissionState _currentMissionState;

    /// <summary>
    /// Both volumes default to 1.0, while rumble and deadzone settings default to 0.
    /// </summary>
    public float _musicVolume = 1.0f;
    public float _sfxVolume = 1.0f;
    public float _rumbleModifier;
    public float _deadzones;
    public bool _showRunTimer;

    public string _playerGUID = string.Empty;
    public GameUpgradeTypeFlags _plantedUpgrades;
    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    public List<TSLocalScore> _localHighScores = new List<TSLocalScore>();

    public SaveDataV7()
    {
        _version = 7;
    }
}
