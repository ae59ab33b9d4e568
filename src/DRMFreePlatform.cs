/*
 * Implements the platform backend for desktop builds without a store service. Init prepares the
 * achievement table and marks the platform ready, save data goes to and from one file under the
 * application's persistent data path, and the stat calls update in-memory achievement entries.
 * Init, Save and Load are coroutines that finish without yielding, so when started through
 * Platform they complete within the starting call. Update advances the leaderboard routines
 * through LeaderboardUpdate, and members not overridden here keep BasePlatform's behaviour.
 */
using System;
using System.Collections;
using CrossPlatform;
using UnityEngine;

/// <summary>
/// DRM-free platform target (ie. GoG).
/// Saves and loads game states from the application's persistent data path.
/// </summary>
public class DRMFreePlatform : BasePlatform {
    private bool _initialized;

    /// <summary>
    /// Rebuilt on every read, so changes to Platform.SaveFileName or SaveFileExtension apply to the
    /// next save or load. With both empty, the path names the directory itself, and the file
    /// operations below end in their catch blocks.
    /// </summary>
    public static string DesktopSaveFilePath {
        get {
            string file_path = string.Empty;
            file_path += Application.persistentDataPath + "/";
            file_path += CrossPlatform.Platform.SaveFileName + CrossPlatform.Platform.SaveFileExtension;
            return file_path;
        }
    }

	#region Exposed Variables

    [Range(0.9f, 1.0f)]
    [SerializeField]
    private float _debugSystemDisplayRatio = 1.0f;

	#endregion

    /// <summary>
    /// Steps the leaderboard routines once a frame, as BasePlatform asks of each platform.
    /// </summary>
    private void Update()
    {
        LeaderboardUpdate();
    }

	public override bool IsInitialized
    {
        get { return _initialized; }
    }

    public override bool SupportsQuitButton
    {
        get { return true; }
    }

    public override bool SupportsResolutionChange
    {
        get { return true; }
    }

    public override float GetSystemDisplayRatio()
    {
        return base.GetSystemDisplayRatio();
    }

    public override SystemLanguage GetSystemLanguage()
    {
        return Application.systemLanguage;
    }

    public override IEnumerator Init()
    {
        InitializeAchievements();

        // Set only after InitializeAchievements returns, so IsInitialized stays false if that call
        // throws.
        _initialized = true;

        yield break;
    }

    public override IEnumerator Save(byte[] data, Action OnSuccess, Action<PlatformSaveResult> OnFailure)
    {
        try {
            // WriteAllBytes replaces any existing file; any exception is logged through
            // Platform.OnPlatformLog and reported as GenericFailure, whatever its cause.
            System.IO.File.WriteAllBytes(DesktopSaveFilePath, data);
            OnSuccess();
        }
        catch (Exception ex) {
            CrossPlatform.Platform.OnPlatformLog("Save Exception: " + ex.Message);
            OnFailure(PlatformSaveResult.GenericFailure);
        }

        yield break;
    }

    public override IEnumerator Load(Action<byte[]> OnSuccess, Action<PlatformLoadResult> OnFailure)
    {
        try {
            // A missing file throws here and so reaches OnFailure as GenericFailure, the same as
            // any other read error.
            byte[] data = System.IO.File.ReadAllBytes(DesktopSaveFilePath);
            OnSuccess(data);
        }
        catch (Exception ex) {
            CrossPlatform.Platform.OnPlatformLog("Load Exception: " + ex.Message);
            OnFailure(PlatformLoadResult.GenericFailure);
        }

        yield break;
    }

    public override void IncrementStatInt(Enum name, int amount)
    {
        // The enum's underlying value is the index, so a member whose value is 3 selects
        // _achievements[3]; if that entry is not a PlatformAchievementInt, the call does nothing.
        int index = Convert.ToInt32(name);
        BasePlatformAchievement achiev = _achievements[index];
        if(achiev is PlatformAchievementInt)
        {
            PlatformAchievementInt achievInt = achiev as PlatformAchievementInt;
            achievInt._currentValue += amount;
        }
    }

    public override void SetStatInt(Enum name, int amount)
    {
        int index = Convert.ToInt32(name);
        BasePlatformAchievement achiev = _achievements[index];
        if(achiev is PlatformAchievementInt)
        {
            PlatformAchievementInt achievInt = achiev as PlatformAchievementInt;
            achievInt._currentValue = amount;
        }
    }

    /// <summary>
    /// Follows the same index rule, and entries that are not PlatformAchievementFloat are left
    /// unchanged.
    /// </summary>
    public override void IncrementStatFloat(Enum name, float amount)
    {
        int index = Convert.ToInt32(name);
        BasePlatformAchievement achiev = _achievements[index];
        if(achiev is PlatformAchievementFloat)
        {
            PlatformAchievementFloat achievFloat = achiev as PlatformAchievementFloat;
            achievFloat._currentValue += amount;
        }
    }

    public override void SetStatFloat(Enum name, float amount)
    {
        int index = Convert.ToInt32(name);
        BasePlatformAchievement achiev = _achievements[index];
        if(achiev is PlatformAchievementFloat)
        {
            PlatformAchievementFloat achievFloat = achiev as PlatformAchievementFloat;
            achievFloat._currentValue = amount;
        }
    }

    public override PlatformVideoPlayer CreateVideoPlayer()
    {
        return new DesktopVideoPlayer();
    }
}
