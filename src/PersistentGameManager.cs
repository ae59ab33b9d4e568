/*
 * Keeps one manager alive across scene loads that starts the cross-platform layer, loads or
 * creates the versioned save data, and exposes typed getters and setters over that one in-memory
 * save object. Awake keeps the first instance and starts InitializeGame, which configures
 * Platform, waits for Platform.Init and the load, sets IsReady, then hands off to the loading
 * scene and VerticalWorldState. Overlay and background callbacks set a flag that Update polls in
 * the game scene to open the settings menu once no fade is running. Setters only change memory;
 * nothing reaches storage until Save is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CrossPlatform;

#pragma warning disable 0649

/// <summary>
/// States held in CurrentState. Of these, only Playing changes what ForcePauseTheGame does, and
/// IsPaused also requires Playing.
/// </summary>
public enum GameState
{
    FadeToPlaying,
    Playing,
    Paused,
    PauseViaDeath,
    BootEmail,
    EmailComplete,
    MoveToCabinOutro,
    Cabin_Music,
    Cabin_CutsceneIntro,
    Cabin_Intro,
    Cabin_FreeControl,
    Cabin_ScriptedEvent,
    Cabin_DemoRestart,
    Cabin_Outro,
    Cabin_Outro_TriggersPlaying,
    Intro,
    Results,
    Ending,
    FMV
};

public class PersistentGameManager : MonoBehaviour
{
    private const int LOAD_SCENE = 0;
    /// <summary>
    /// Build index of the game scene. Update and the overlay and background handlers compare it
    /// with the active scene, so pause handling only runs there.
    /// </summary>
    private const int GAME_SCENE = 1;

    public const string GAME_VERSION = "1.01s";
    public const int SPAWNING_VERSION = 1;
    public const float MINUTES_TO_UNLOCK_SPEED_SEED_ACHIEVEMENT = 15.0f;

    /// <summary>
    /// Plain storage. The setter has no transition checks, so any state can follow any other.
    /// </summary>
    private GameState _currentState;
    public GameState CurrentState { get { return _currentState; } set { _currentState =  value; } }

    // Singleton access
    private static PersistentGameManager _instance;
    /// <summary>
    /// Set by the first instance's Awake; null until that Awake has run.
    /// </summary>
    public static PersistentGameManager Instance { get { return _instance; } }

    /// <summary>
    /// Starts as a default-constructed SaveDataV7 so getters work before loading finishes. Load,
    /// load failure and reset replace the whole object, so callers should not keep a reference to
    /// it across those calls.
    /// </summary>
    private SaveDataV7 _saveDataVersioned = new SaveDataV7();
    public SaveDataV7 SaveDataVersioned { get { return _saveDataVersioned; } }

    private bool _ready = false;
    /// <summary>
    /// Becomes true only after the Load coroutine has been waited on and stats restored, and before
    /// the loading scene routine starts.
    /// </summary>
    public bool IsReady { get { return _ready; } }

    /// <summary>
    /// Set by overlay or background events while the game scene is active and polled by Update. It
    /// is cleared when the event ends or when ForcePauseTheGame opens the settings menu.
    /// </summary>
    private bool _tryToPauseFromBackgroundEvent = false;

    // Use this for initialization
    private void Awake()
    {
        // The first instance wins. Any later copy, such as one in a scene loaded again, destroys
        // its GameObject before it subscribes to any Platform events.
        if (_instance == null)
        {
            _instance = this;
            // Keeps this object, and the save data it owns, through every SceneManager.LoadScene
            // call.
            DontDestroyOnLoad(gameObject);
            StartCoroutine(InitializeGame());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Called at the end of the frame, after Update
    private void LateUpdate()
    {
        // Force off the dev console.
        Debug.developerConsoleVisible = false;
    }

    void OnApplicationQuit()
    {
        // Lets the platform layer close down when the application exits.
        Platform.Shutdown();
    }

    /// <summary>
    /// Startup order: platform type, a one-second wait, shader keywords, then logging, save naming
    /// and event hooks all set before Platform.Init runs. Next come input, save load, stats
    /// restore, IsReady, the optional loading routine, a short unscaled wait and finally world
    /// initialization.
    /// </summary>
    private IEnumerator InitializeGame()
    {
        Platform.SetPlatform();

        // WaitForSeconds uses scaled time, so a zero timeScale would hold startup here.
        yield return new WaitForSeconds(1f);
        
        // Clear the mask to activate the optimization for the effect masks
        Shader.EnableKeyword("FLIP_IMG_EFFECTS_OFF");
        Shader.DisableKeyword("FLIP_IMG_EFFECTS");

        // Sends the platform layer's log output and exceptions to the Unity console.
        Platform.OnPlatformLog += Debug.Log;
        Platform.OnPlatformLogException += Debug.LogException;

        // Combined by the platform layer to name the save file it reads and writes.
        Platform.SaveFileName = "playersavedata";
        Platform.SaveFileExtension = ".tumbleseed";

        Platform.DefaultUIVideoMaterialResourcePath = "VideoMaterials/DefaultUIVideoPlayer";
        Platform.FMVMaterialResourcePath = "VideoMaterials/FMVPlayer";

        Platform.SaveTitle = "TumbleSeed Save Data";
        Platform.SaveSubtitle = "Game Save Data";
        Platform.SaveDetails = "Game Save Data";

        // Subscribed once by the surviving singleton and never removed, which matches its
        // lifetime.
        Platform.OnOverlayEvent += OnOverlayEvent;
        Platform.OnBackgroundEvent += OnBackgroundEvent;

        // Waits for platform initialization, then one more frame before logging the platform type.
        yield return Platform.Init();
        yield return null;
    Debug.Log(Platform.GetPlatformType().ToString() + " Initialized!");

        Debug.Log("System Language: " + Platform.GetSystemLanguage().ToString());

        SetupInput();
        // Load returns the platform's coroutine, so yielding on it waits until the load callback
        // path has finished.
        yield return Load();
        List<PlatformAchievementData> localData = new List<PlatformAchievementData>();
        Platform.RestoreStatsFromLocalIfNecessary(localData);
        _ready = true;

        // Skipped when no LoadingSceneManager exists; startup then goes straight to the settle
        // wait.
        if (LoadingSceneManager.Instance != null)
            yield return StartCoroutine(LoadingSceneManager.Instance.LoadRoutine());

        // --------------------------------------------------------------------------
        // Let things settle and give some extra time for anything that wants to grab the state
        // before we start unwinding the scene by loading the VerticalWorld
        yield return new WaitForSecondsUnscaled(0.5f);

        // --------------------------------------------------------------------------
        yield return StartCoroutine(VerticalWorldState.instance.InitializeGame());
    }

    private void SetupInput()
    {
    }

    /// <summary>
    /// Acts only in Playing with the options menu closed. In any other state the flag stays set, so
    /// Update calls this again every frame until the game is Playing with the menu closed, or until
    /// the event ends and clears the flag.
    /// </summary>
    private void ForcePauseTheGame()
    {
        GameState currentState = Instance.CurrentState;
        switch (currentState)
        {
            case GameState.Playing:
                // If the menu is already open, nothing happens and the flag stays set, so the next
                // frame tries again.
                if (OptionsRadial.Instance.MenuState == OptionsState.Closed)
                {
                    // Force open the options menu
                    TitleScreen.Instance.MoveToSettings(pausing: false);

                    // Stop trying
                    _tryToPauseFromBackgroundEvent = false;
                }
                break;
            case GameState.FadeToPlaying:
            case GameState.Paused:
            case GameState.PauseViaDeath:
            case GameState.BootEmail:
            case GameState.EmailComplete:
            case GameState.MoveToCabinOutro:
            case GameState.Cabin_Music:
            case GameState.Cabin_CutsceneIntro:
            case GameState.Cabin_Intro:
            case GameState.Cabin_FreeControl:
            case GameState.Cabin_ScriptedEvent:
            case GameState.Cabin_DemoRestart:
            case GameState.Cabin_Outro:
            case GameState.Cabin_Outro_TriggersPlaying:
            case GameState.Intro:
            case GameState.Results:
            case GameState.Ending:
            case GameState.FMV:
            default:
                // Do nothing
                break;
        }
    }

    /// <summary>
    /// Counts as paused only when the state is Playing and the title screen shows Settings. For
    /// example, CurrentState == Paused returns false here.
    /// </summary>
    public bool IsPaused()
    {
        bool isPaused = false;
        if (CurrentState == GameState.Playing && TitleScreen.Instance.CurrentMenuScreen == ActiveMenuScreen.Settings)
        {
            isPaused = true;
        }

        return isPaused;
    }

    private void Update()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        // Waits until FadeImage is neither tweening nor black, so the settings menu is not forced
        // open in the middle of a fade.
        if (sceneIndex == GAME_SCENE && _tryToPauseFromBackgroundEvent && FadeImage.instance.IsFadeTweeningOrBlack() == false)
        {
            ForcePauseTheGame();
        }
    }

    /// <summary>
    /// An overlay opening in the game scene arms the pause attempt. Closing it disarms the attempt
    /// in any scene, so a quick open and close before Update runs opens no menu.
    /// </summary>
    void OnOverlayEvent(bool overlayActive)
    {
        Debug.Log("Overlay Active: " + overlayActive);
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        if (overlayActive)
        {
            if (sceneIndex == GAME_SCENE)
            {
                _tryToPauseFromBackgroundEvent = true;
            }
        }
        else
        {
            _tryToPauseFromBackgroundEvent = false;
        }
    }

    /// <summary>
    /// Audio is paused and resumed in every scene. The pause attempt is armed only in the game
    /// scene and disarmed on return.
    /// </summary>
    void OnBackgroundEvent(bool pushedToBackground)
    {
        Debug.Log("Background Event: " + pushedToBackground);
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        if (pushedToBackground == true)
        {
            // pause in-game audio
            AudioListener.pause = true;

            if (sceneIndex == GAME_SCENE)
            {
                _tryToPauseFromBackgroundEvent = true;
            }
        }
        else
        {
            // unpause in-game audio
            AudioListener.pause = false;

            _tryToPauseFromBackgroundEvent = false;
        }
    }

    // Save/Load access
    // ------------------------------------------------------------------------------------------

    public Coroutine Save()
    {
        // Serializes the current in-memory object when called, so later changes need another Save.
        // Callers may yield on the returned coroutine to wait for the write.
        byte[] dataToSave = TSSaveDataVersioned.Serialize(_saveDataVersioned);
        Coroutine crossPlatformSave = Platform.Save(dataToSave, OnSaveSucess, OnSaveFailure);
        return crossPlatformSave;
    }
    void OnSaveSucess()
    {
    }
    /// <summary>
    /// A failed save is only logged. The in-memory data stays as it was and nothing retries.
    /// </summary>
    void OnSaveFailure(PlatformSaveResult failureReason)
    {
        Debug.LogWarning("Save game failure: " + failureReason.ToString());
    }

    public Coroutine Load()
    {
        // Results arrive through OnLoadSuccess or OnLoadFailure, which replace _saveDataVersioned.
        Coroutine crossPlatformLoad = Platform.Load(OnLoadSuccess, OnLoadFailure);
        return crossPlatformLoad;
    }
    /// <summary>
    /// Three outcomes: unreadable data is replaced by a fresh save that is written back, readable
    /// data is upgraded to the latest version, and either result becomes the live save object.
    /// </summary>
    void OnLoadSuccess(byte[] foundData)
    {
        Debug.Log("LOAD SUCCESS");

        TSSaveDataVersioned saveDataToLoad = TSSaveDataVersioned.Deserialize(foundData);
        if (saveDataToLoad == null)
        {
            // Loaded data was not a valid deserialization match to any version of TSSaveDataVersioned
            Debug.Log("Found save data but is not valid within the versioned save system. Generating a new save");
            // The chained assignment must happen before Save, because Save serializes
            // _saveDataVersioned, not the local variable.
            saveDataToLoad = _saveDataVersioned = TSSaveDataVersioned.GenerateFreshSave();
            Save();
        }
        else
        {
            // Versioned validation succeeded. Cascade old save data to the currrent format
            saveDataToLoad = TSSaveDataVersioned.CascadeToLatestVersion(saveDataToLoad);
        }

        // This cast requires the result to be a SaveDataV7; any other type would throw
        // InvalidCastException here.
        _saveDataVersioned = (SaveDataV7)saveDataToLoad;
        TSSaveDataVersioned.LogSaveFile(_saveDataVersioned);
    }
    /// <summary>
    /// Any reported load failure discards whatever is stored and writes a fresh save in its place.
    /// </summary>
    void OnLoadFailure(PlatformLoadResult failureReason)
    {
        Debug.LogWarning("Load saveData failure: " + failureReason.ToString());
        Debug.Log("Using fresh save data");
        _saveDataVersioned = TSSaveDataVersioned.GenerateFreshSave();
        Save();
    }

    /// <summary>
    /// Replaces the entire object, including audio, rumble, deadzone, timer, GUID and scores.
    /// ClearSaveDataAndQuit keeps those it does not touch.
    /// </summary>
    public void ResetSaveData()
    {
        _saveDataVersioned = TSSaveDataVersioned.GenerateFreshSave();
        Save();
    }

    // Tutorial Progress
    // ------------------------------------------------------------------------------------------

    public void SetTutorialProgress(TutorialProgress progress)
    {
        // OR only adds bits, so this can never clear tutorial progress.
        _saveDataVersioned._tutorialProgress |= progress;
    }

    /// <summary>
    /// Builds a mask from the given biomes and requires every bit in it. For example,
    /// (TutorialNightIntro, UnlockingKillEnemies) needs both CompletedNightIntro and
    /// UnlockedKillEnemies. Biomes without a case add no bits, so an empty array or only unmapped
    /// biomes gives a zero mask and returns true.
    /// </summary>
    public bool HasClearedTutorialBiomes(params Biome[] tutorialBiomes)
    {
        TutorialProgress progressBits = _saveDataVersioned._tutorialProgress;
        TutorialProgress bitsToCheck = (TutorialProgress)0;
        for(int i = 0; i < tutorialBiomes.Length; i++)
        {
            Biome biome = tutorialBiomes[i];
            switch (biome)
            {
                case Biome.TutorialNightIntro:
                    bitsToCheck |= TutorialProgress.CompletedNightIntro;
                    break;
                case Biome.UnlockingKillEnemies:
                    bitsToCheck |= TutorialProgress.UnlockedKillEnemies;
                    break;
            }
        }

        bool hasCompleted = (progressBits & bitsToCheck) == bitsToCheck;
        return hasCompleted;
    }

    // Kill Enemies Zone
    // ------------------------------------------------------------------------------------------

    public bool HasClearedKillEnemiesZone()
    {
        return _saveDataVersioned._hasClearedKillEnemiesZone;
    }

    public void SetHasClearedKillEnemiesZone(bool cleared)
    {
        _saveDataVersioned._hasClearedKillEnemiesZone = cleared;
    }

    // Teleporter Progress
    // ------------------------------------------------------------------------------------------

    public static int TeleporterProgressMaskForAllTeleporters()
    {
        // ORs every value of the enum, so adding a member to TeleporterProgress widens this mask
        // with no other change.
        int mask = 0;
        
        TeleporterProgress[] teleporterTypes = (TeleporterProgress[])Enum.GetValues(typeof(TeleporterProgress));
        for(int i = 0; i < teleporterTypes.Length; i++)
        {
            mask |= (int)teleporterTypes[i];
        }

        return mask;
    }

    // Camp Progress
    // ------------------------------------------------------------------------------------------
    private CampProgress CampProgressForCampBiome(Biome campBiome)
    {
        // Maps each of the three camp biomes to its flag. Any other biome logs an error and
        // returns 0.
        CampProgress progress = 0;
        switch(campBiome)
        {
        case Biome.PostForestCamp: progress = CampProgress.ReachedPostForestCamp; break;
        case Biome.PostJungleCamp: progress = CampProgress.ReachedPostJungleCamp; break;
        case Biome.PostDesertCamp: progress = CampProgress.ReachedPostDesertCamp; break;
        default:
            Debug.LogError("Attempted to find camp progress for unhandled camp biome: " + campBiome);
            break;
        }
        return progress;
    }

    public static int CampProgressMaskForAllCamps()
    {
        int mask = 0;

        // As with teleporters, the mask covers every CampProgress value, however many there are.
        CampProgress[] campTypes = (CampProgress[])Enum.GetValues(typeof(CampProgress));
        for(int i = 0; i < campTypes.Length; i++)
        {
            mask |= (int)campTypes[i];
        }

        return mask;
    }

    public bool HasReachedCamp(Biome campBiome)
    {
        int campMask = (int)CampProgressForCampBiome(campBiome);
        int flags = (int)_saveDataVersioned._campProgress;
        // Uses any-bit-set, so an unmapped biome (mask 0) always reports false.
        bool hasReached = ((campMask & flags) != 0);
        return hasReached;
    }

    public void SetPlayerHasReachedCamp(Biome campBiome)
    {
        int flags = (int)_saveDataVersioned._campProgress;
        CampProgress campProgress = CampProgressForCampBiome(campBiome);
        // For an unmapped biome this ORs 0, leaving the flags unchanged after the error log.
        flags |= (int)campProgress;
        _saveDataVersioned._campProgress = (CampProgress)flags;
    }

    // Has Picked Up Mineral
    // ------------------------------------------------------------------------------------------
    public bool HasPickedUpMineralBefore()
    {
        return _saveDataVersioned._hasPickedUpMineral;
    }

    public void SetPickedUpMineral()
    {
        _saveDataVersioned._hasPickedUpMineral = true;
    }

    // Has Planted Checkpoint in Night Biome
    // ------------------------------------------------------------------------------------------
    public bool HasPlantedCheckpointInNightBiome()
    {
        return _saveDataVersioned._hasPlantedNightCheckpoint;
    }

    public void SetPlantedCheckpointInNightBiome()
    {
        _saveDataVersioned._hasPlantedNightCheckpoint = true;
    }

    // Has Spent Mineral
    // ------------------------------------------------------------------------------------------
    public bool HasSpentMineral() {

        return _saveDataVersioned._hasSpentMineral;
    }
    public void SetSpentMineral()
    {
        _saveDataVersioned._hasSpentMineral = true;
    }

    // Cumulative Deaths
    // ------------------------------------------------------------------------------------------
    public int GetCumulativeDeaths() {
        return _saveDataVersioned._cumulativeDeaths;
    }
    public void IncrementCumulativeDeaths() {
        // Changes memory only; the count is lost unless Save runs afterwards.
        ++(_saveDataVersioned._cumulativeDeaths);
    }

    // Highest Climb
    // ------------------------------------------------------------------------------------------
    public int GetHighestClimb() {
        return _saveDataVersioned._localHighestClimb;
    }
    public void SetHighestClimb(int height) {
        // Stores the height as given, even when it is lower than the stored value.
        _saveDataVersioned._localHighestClimb = height;
    }

    // Has Cleared Basecamp
    // ------------------------------------------------------------------------------------------
    public bool GetHasClearedBasecamp() {
        return _saveDataVersioned._hasClearedBasecamp;
    }
    public void SetHasClearedBasecamp(bool hasClearedBasecamp) {
        _saveDataVersioned._hasClearedBasecamp = hasClearedBasecamp;
    }

    // Missions
    // ------------------------------------------------------------------------------------------
    public MissionState GetCurrentMissionState() {
        return _saveDataVersioned._currentMissionState;
    }
    public void SetCurrentMissionState(MissionState newMissionState) {
        _saveDataVersioned._currentMissionState = newMissionState;
    }
    public int GetCurrentMissionNumber() {
        return _saveDataVersioned._currentMissionNumber;
    }
    /// <summary>
    /// Returns the value after incrementing, e.g. 0 becomes 1 and 1 is returned.
    /// </summary>
    public int IncrementCurrentMissionNumber() {
        ++(_saveDataVersioned._currentMissionNumber);

        return _saveDataVersioned._currentMissionNumber;
    }
    public void ResetCurrentMissionNumber() {
        _saveDataVersioned._currentMissionNumber = 0;
    }

    // Player's Audio settings
    // ------------------------------------------------------------------------------------------
    public float GetSavedMusicVolume() {
        return _saveDataVersioned._musicVolume;
    }
    public void SetSavedMusicVolume(float vol) {
        _saveDataVersioned._musicVolume = vol;
    }
    public float GetSavedSFXVolume() {
        return _saveDataVersioned._sfxVolume;
    }
    public void SetSavedSFXVolume(float vol) {
        _saveDataVersioned._sfxVolume = vol;
    }

    // Player's Rumble Setting
    // ------------------------------------------------------------------------------------------
    public float GetSavedRumbleModifier() {
        return _saveDataVersioned._rumbleModifier;
    }
    public void SetSavedRumbleModifier(float rumbleMod) {
        _saveDataVersioned._rumbleModifier = rumbleMod;
    }

    // Player's DeadZones
    // ------------------------------------------------------------------------------------------
    public float GetSavedDeadZones() {
        return _saveDataVersioned._deadzones;
    }
    public void SetSavedDeadZones(float newDeadzones) {
        _saveDataVersioned._deadzones = newDeadzones;
    }

    // Player's ShowRunTimer
    // ------------------------------------------------------------------------------------------
    public bool GetSavedRunTimer() {
        return _saveDataVersioned._showRunTimer;
    }
    public void SetSavedRunTimer(bool newShowRunTimer) {
        _saveDataVersioned._showRunTimer = newShowRunTimer;
    }

    // Should Show Intro Animation
    // ------------------------------------------------------------------------------------------
    public bool ShouldShowIntroAnimation()
    {
        // The intro plays only when both the night checkpoint flag and the night-intro tutorial
        // bit are unset; either one alone suppresses it.
        bool hasNightCheckpoint = _saveDataVersioned._hasPlantedNightCheckpoint;
        bool hasClearedTutorial = HasClearedTutorialBiomes(Biome.TutorialNightIntro);

        bool shouldPlayIntro = hasNightCheckpoint == false && hasClearedTutorial == false;
        return shouldPlayIntro;
    }

    // GUID
    // ------------------------------------------------------------------------------------------
    public string GetPlayerGUID()
    {
        return _saveDataVersioned._playerGUID;
    }

    public void SetPlayerGUID(string guid)
    {
        _saveDataVersioned._playerGUID = guid;
    }

    // Hardware tracking
    // ------------------------------------------------------------------------------------------
    public static string GetHardwareString()
    {
        // Each field is on its own line, and the string ends with a trailing newline.
        string hardwareString = 
            "Model: " + SystemInfo.deviceModel + "\n" + 
            "OS: " + SystemInfo.operatingSystem + "\n" +
            "Processor: " + SystemInfo.processorType + "\n" +
            "GraphicsVendor: " + SystemInfo.graphicsDeviceVendor + "\n" +
            "GraphicsDevice: " + SystemInfo.graphicsDeviceName + "\n" +
            "GraphicsAPI: " + SystemInfo.graphicsDeviceType.ToString() + "\n" +
            "ShaderLevel: " + SystemInfo.graphicsShaderLevel + "\n";

        return hardwareString;
    }

    // Player Initiated Save Data Clear
    // ------------------------------------------------------------------------------------------
    public void ClearSaveDataAndQuit()
    {
        // Runs on this persistent object, so the coroutine is not cut off by the scene load it
        // ends with.
        StartCoroutine(ClearSaveDataAndQuitRestart());
    }

    private IEnumerator ClearSaveDataAndQuitRestart()
    {
        // Resets progress, stats and both volumes to 1.0. Planted upgrades, high scores, rumble,
        // deadzones, run timer and GUID keep their current values.
        _saveDataVersioned._tutorialProgress = 0;
        _saveDataVersioned._teleporterProgress = 0;
        _saveDataVersioned._campProgress = 0;
        _saveDataVersioned._hasPickedUpMineral = false;
        _saveDataVersioned._hasSpentMineral = false;
        _saveDataVersioned._hasPlantedNightCheckpoint = false;
        _saveDataVersioned._hasClearedKillEnemiesZone = false;
        _saveDataVersioned._hasClearedBasecamp = false;

        _saveDataVersioned._cumulativeDeaths = 0;
        _saveDataVersioned._localHighestClimb = 0;
        _saveDataVersioned._currentMissionNumber = 0;
        _saveDataVersioned._currentMissionState = MissionState.Prompt;
        _saveDataVersioned._musicVolume = 1.0f;
        _saveDataVersioned._sfxVolume = 1.0f;

        // Waits for the write before resetting audio and reloading, so the cleared data is stored
        // before the scene changes.
        yield return Save();

        // Make sure that BiomeCues are in place so we can get the right intro music when we reload
        MusicManager.Instance.ChangeBiome(Biome.None);
        AmbienceMixerManager.Instance.ChangeBiome(Biome.None);

        // Stop the corruption loops
        SFXManager.Instance._introCorruptionVector.StopSFX(0);
        SFXManager.Instance._seedFreakoutVector.StopSFX(0);

        // Reloads by scene name; this object survives and keeps the cleared save.
        SceneManager.LoadScene(sceneName: "VerticalWorld");
    }
    
    /// <summary>
    /// Maps a planted upgrade to its tracking flag and ORs it into the saved mask. Untracked types
    /// leave the flag at None, so the OR changes nothing. The achievement check runs on every call,
    /// so once the mask is full each later call triggers Botanist again.
    /// </summary>
    public void UpdatePlantedUpgradeFlag(UpgradeType type)
    {
        GameUpgradeTypeFlags flagToChange = GameUpgradeTypeFlags.None;

        switch (type)
        {
            // Tracking all upgrades except ones placeable more than once or that aren't placeable
            case UpgradeType.None:
            case UpgradeType.CrystalHeart:
            // Also catches any UpgradeType without its own case, which is logged and not tracked.
            default:
                {
                    Debug.Log("Planted a " + type + " seed. These should never be planted!");
                    break;
                }
            // Don't track checkpoints/miners/thorns
            case UpgradeType.Checkpoint:
            case UpgradeType.Miner:
            case UpgradeType.Thorns:
                break;
            // Upgrades that actually do something
            case UpgradeType.RandomTrap:
                flagToChange = GameUpgradeTypeFlags.RandomTrap;
                break;
            case UpgradeType.Shotgun:
                flagToChange = GameUpgradeTypeFlags.Shotgun;
                break;
            case UpgradeType.RadiusHoleFill:
                flagToChange = GameUpgradeTypeFlags.RadiusHoleFill;
                break;
            case UpgradeType.Invisibility:
                flagToChange = GameUpgradeTypeFlags.Invisibility;
                break;
            case UpgradeType.Jump:
                flagToChange = GameUpgradeTypeFlags.Jump;
                break;
            case UpgradeType.ArrowTrapVertical:
                flagToChange = GameUpgradeTypeFlags.ArrowTrapVertical;
                break;
            case UpgradeType.AvalancheTrap:
                flagToChange = GameUpgradeTypeFlags.AvalancheTrap;
                break;
            case UpgradeType.ManeaterTrap:
                flagToChange = GameUpgradeTypeFlags.ManeaterTrap;
                break;
            case UpgradeType.PoisonPlantTrap:
                flagToChange = GameUpgradeTypeFlags.PoisonPlantTrap;
                break;
            case UpgradeType.Antidote:
                flagToChange = GameUpgradeTypeFlags.Antidote;
                break;
            case UpgradeType.StarPower:
                flagToChange = GameUpgradeTypeFlags.StarPower;
                break;
            case UpgradeType.Thwomp:
                flagToChange = GameUpgradeTypeFlags.Thwomp;
                break;
            case UpgradeType.HeartFragment:
                flagToChange = GameUpgradeTypeFlags.HeartFragment;
                break;
            case UpgradeType.Warp:
                flagToChange = GameUpgradeTypeFlags.Warp;
                break;
            case UpgradeType.TimeSlow:
                flagToChange = GameUpgradeTypeFlags.TimeSlow;
                break;
            case UpgradeType.Pistol:
                flagToChange = GameUpgradeTypeFlags.Pistol;
                break;
            case UpgradeType.HorizontalProjectileThorns:
                flagToChange = GameUpgradeTypeFlags.HorizontalProjectileThorns;
                break;
            case UpgradeType.VerticalProjectileThorns:
                flagToChange = GameUpgradeTypeFlags.VerticalProjectileThorns;
                break;
            case UpgradeType.Shield:
                flagToChange = GameUpgradeTypeFlags.Shield;
                break;
            case UpgradeType.ReflectBullet:
                flagToChange = GameUpgradeTypeFlags.ReflectBullet;
                break;
            case UpgradeType.Bomb:
                flagToChange = GameUpgradeTypeFlags.Bomb;
                break;
            case UpgradeType.Cauldron:
                flagToChange = GameUpgradeTypeFlags.Cauldron;
                break;
            case UpgradeType.HomingShot:
                flagToChange = GameUpgradeTypeFlags.HomingShot;
                break;
            case UpgradeType.QuadLaser:
                flagToChange = GameUpgradeTypeFlags.QuadLaser;
                break;
            case UpgradeType.SwingMace:
                flagToChange = GameUpgradeTypeFlags.SwingMace;
                break;
            case UpgradeType.RedHotRock:
                flagToChange = GameUpgradeTypeFlags.RedHotRock;
                break;
            case UpgradeType.MineLayer:
                flagToChange = GameUpgradeTypeFlags.MineLayer;
                break;
            case UpgradeType.Boomerang:
                flagToChange = GameUpgradeTypeFlags.Boomerang;
                break;
        }

        _saveDataVersioned._plantedUpgrades |= flagToChange;

        // Requires exact equality, so a bit outside AllFlags would stop this from ever matching.
        if(_saveDataVersioned._plantedUpgrades == UpgradeManager.AllFlags)
        {
            Platform.TriggerAchievement(TSPlatformConfig.TumbleSeedAchievements.Botanist);
        }
    }

    // Leaderboards
    // ------------------------------------------------------------------------------------------

    public List<TSLocalScore> GetLocalScores()
    {
        // Returns the stored list itself, so changes made by the caller change the save data.
        return _saveDataVersioned._localHighScores;
    }

    public void SubmitLocalScore(TSLocalScore localScore)
    {
        // Works on a copy, adds the new score, sorts by score from highest to lowest and keeps the
        // top eight. For example, with eight stored scores whose lowest is 100, submitting 50 puts
        // it at index 8 and it is dropped. List.Sort is not stable, so equal scores may change
        // order.
        List<TSLocalScore> searchList = new List<TSLocalScore>(_saveDataVersioned._localHighScores);
        searchList.Add(localScore);
        searchList.Sort((TSLocalScore s1, TSLocalScore s2) => {
            return s2.score.CompareTo(s1.score);
        });

        List<TSLocalScore> newHighScores = new List<TSLocalScore>();
        // Caps the table at eight entries; fewer candidates simply give a shorter list.
        for (int i = 0; i < 8; i++)
        {
            if (i < searchList.Count)
            {
                TSLocalScore score = searchList[i];
                newHighScores.Add(score);
            }
        }
        _saveDataVersioned._localHighScores = newHighScores;
    }
}
