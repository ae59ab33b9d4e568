/*
 * Exposes one static facade through which game code reaches platform services: save and load,
 * stats and achievements, leaderboards, login, connectivity, controller output and video playback.
 * SetPlatform creates a persistent GameObject carrying a DRMFreePlatform component and keeps it in
 * the shared platform field. Almost every other member forwards to that instance, so SetPlatform
 * must run before them, and Init must run before code relies on platform state. Asynchronous work
 * is expressed as coroutines: some methods start them on the platform component and return the
 * Coroutine, while the common storage methods hand back the bare IEnumerator for the caller to
 * run. Save file naming is held here as static strings that the platform reads when it builds its
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CrossPlatform
{
    /// <summary>
    ///     How to use this class:
    ///         1) call Platform.SetPlatform
    ///         2) then call Platform.Init
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// Set only by SetPlatform; until then, every member that dereferences it without a null
        /// check throws NullReferenceException.
        /// </summary>
        private static BasePlatform platform;

        /// <summary>
        /// Starts as an empty delegate so platform code can invoke it with no subscribers and no
        /// null check; DRMFreePlatform reports save and load exception messages through it.
        /// </summary>
        public static Action<string> OnPlatformLog = delegate {};
        public static Action<Exception> OnPlatformLogException = delegate {};

        #region Save file

        /// <summary>
        ///     Title of the save file. Only used on consoles to differentiate between slots
        /// </summary>
        private static string _saveTitle = string.Empty;

        /// <summary>
        /// Plain pass-through to the backing field with no validation, so empty or null values are
        /// stored as given; the same holds for the other save properties.
        /// </summary>
        public static string SaveTitle {
            get { return _saveTitle; }
            set { _saveTitle = value; }
        }

        /// <summary>
        ///     Subitle of the save file. Only used on consoles to differentiate between slots
        /// </summary>
        private static string _saveSubtitle = string.Empty;

        public static string SaveSubtitle {
            get { return _saveSubtitle; }
            set { _saveSubtitle = value; }
        }

        /// <summary>
        ///     Details of the save file. Only used on consoles to differentiate between slots
        /// </summary>
        private static string _saveDetails = string.Empty;

        public static string SaveDetails {
            get { return _saveDetails; }
            set { _saveDetails = value; }
        }

        /// <summary>
        ///     File name for saving. Not used on consoles.
        /// </summary>
        private static string _saveFileName = string.Empty;

        /// <summary>
        /// DRMFreePlatform.DesktopSaveFilePath joins this to SaveFileExtension with nothing between
        /// them, so the extension needs its own leading dot: "save" and ".dat" give "save.dat".
        /// </summary>
        public static string SaveFileName {
            get { return _saveFileName; }
            set { _saveFileName = value; }
        }

        /// <summary>
        ///     File extension for saving. Not used on consoles.
        /// </summary>
        private static string _saveFileExtension = string.Empty;

        public static string SaveFileExtension {
            get { return _saveFileExtension; }
            set { _saveFileExtension = value; }
        }

        #endregion

        #region HW-Specific resources
        public static string FMVMaterialResourcePath = string.Empty;
        public static string DefaultUIVideoMaterialResourcePath = string.Empty;
        #endregion

        #region Lifecycle

        /// <summary>
        /// Sets the platform of this device.
        /// </summary>
        public static void SetPlatform()
        {
            // The component needs a GameObject to run coroutines; DontDestroyOnLoad below keeps
            // it, and any coroutine running on it, alive across scene loads.
            var go = new GameObject("Platform");
            // The concrete platform is fixed here, and GetPlatformType reports this type.
            platform = go.AddComponent<DRMFreePlatform>();

            GameObject.DontDestroyOnLoad(go);
        }

        public static Coroutine Init()
        {
            // platform.Init() only builds the iterator; StartCoroutine runs it immediately up to
            // its first yield. DRMFreePlatform's Init finishes without yielding, so initialization
            // is complete by the time this returns. Returning the Coroutine lets callers yield on
            // it.
            return platform.StartCoroutine(platform.Init());
        }

        public static bool IsInitialized
        {
            // Null-checked, so it can be polled before SetPlatform and simply reports false.
            get { return platform != null && platform.IsInitialized; }
        }

        public static void Shutdown()
        {
            platform.Shutdown();
        }

        /// <summary>
        ///     On certain displays (touchpads) we might want to compress the UI a little
        /// </summary>
        public static float GetSystemDisplayRatio()
        {
            return platform.GetSystemDisplayRatio();
        }

        public static Type GetPlatformType()
        {
            return platform.GetType();
        }

        public static void StopPlatformRoutine(Coroutine routine)
        {
            // Coroutines started by Init, Login, Save and the other wrappers belong to the
            // platform component, so stopping one must go through that same component.
            platform.StopCoroutine(routine);
        }

        /// <summary>
        /// Null until assigned; being internal, only code within this assembly can set them.
        /// </summary>
        internal static IPackLeaderboardMetadataUInt64    LeaderboardPackUInt64    = null;
        internal static IPackLeaderboardMetadataInt32Array LeaderboardPackIntArray  = null;
        internal static IPackLeaderboardMetadataByteArray  LeaderboardPackByteArray = null;

        #endregion

        #region Achievements & Stats

        public static void RestoreStatsFromLocalIfNecessary(List<PlatformAchievementData> stats)
        {
            platform.RestoreStatsFromLocalIfNecessary(stats);
        }

        /// <summary>
        /// Stats are keyed by an Enum; DRMFreePlatform turns its underlying integer into an index
        /// into its achievement table.
        /// </summary>
        public static void IncrementStatInt(Enum name, int amount)
        {
            platform.IncrementStatInt(name, amount);
        }

        public static void SetStatInt(Enum name, int amount)
        {
            platform.SetStatInt(name, amount);
        }

        public static void IncrementStatFloat(Enum name, float amount)
        {
            platform.IncrementStatFloat(name, amount);
        }

        public static void SetStatFloat(Enum name, float amount)
        {
            platform.SetStatFloat(name, amount);
        }

        public static int GetStatInt(Enum name)
        {
            return platform.GetStatInt(name);
        }

        public static float GetStatFloat(Enum name)
        {
            return platform.GetStatFloat(name);
        }

        public static void CommitStats()
        {
            platform.CommitStats();
        }

        public static void TriggerAchievement(Enum name)
        {
            platform.TriggerAchievement(name);
        }

        #endregion

        #region Controller badge stuff

        public static bool SupportsTouch
        {
            // Null-checked like IsInitialized, so it reports false before SetPlatform.
            get { return platform != null && platform.SupportsTouch; }
        }

        /// <summary>
        ///     Do we support quit button?
        /// </summary>
        public static bool SupportsQuitButton
        {
            get { return platform.SupportsQuitButton; }
        }

        /// <summary>
        ///     Tells us if we have to show the back button
        /// </summary>
        public static bool NeedsInteractiveBackButton
        {
            get { return platform.NeedsInteractiveBackButton; }
        }

        public static void SetLightBarColor(int id, Color color)
        {
            platform.SetLightBarColor(id, color);
        }

        /// <summary>
        ///     Custom vibration
        /// </summary>
        public static void SetVibration(int id, int leftMotor, int rightMotor)
        {
            platform.SetVibration(id, leftMotor, rightMotor);
        }
        #endregion // Controller badge stuff

        #region Leaderboards

        /// <summary>
        /// Whether this platform supports leaderboards.
        /// </summary>
        public static bool HasLeaderboards
        {
            get { return platform.HasLeaderboards; }
        }

        public static bool SubmitLeaderboardScore(PlatformLeaderboard leaderboard, int score, object metadata, Action<IPlatformLeaderboardEntry> OnSuccess, Action<PlatformSubmitScoreResult> OnFailure)
        {
            // A false result means a submission was already in progress and this request was
            // dropped, not queued; the callbacks passed in are then never used.
            bool request_granted = true;
            if (platform.IsSubmitScoreBusy()) {
                request_granted = false;
            } else {
                // The routine is stored on the platform rather than passed to StartCoroutine, so
                // it does not start running here; DRMFreePlatform calls LeaderboardUpdate from
                // Update every frame.
                platform._submitLeaderboardRoutine = platform.SubmitLeaderboardScore(leaderboard, score, metadata, OnSuccess, OnFailure);
            }

            return request_granted;
        }

        public static bool IsSubmitScoreBusy()
        {
            return platform.IsSubmitScoreBusy();
        }

        public static void CancelSubmitLeaderboardScore()
        {
            platform.CancelSubmitLeaderboardScore();
        }

        public static bool GetLeaderboardScores(PlatformLeaderboard leaderboard, PlatformLeaderboardQuery leaderboardQuery, Action<List<IPlatformLeaderboardEntry>, int> OnSuccess, Action<PlatformGetScoresResult> OnFailure)
        {
            bool request_granted = true;
            // This gate consults only IsGetScoresBusy, so a pending score submission does not
            // block a query here.
            if (platform.IsGetScoresBusy()) {
                request_granted = false;
            } else {
                platform._getLeaderboardRoutine = platform.GetLeaderboardScores(leaderboard, leaderboardQuery, OnSuccess, OnFailure);
            }

            return request_granted;
        }

        public static bool IsGetScoresBusy()
        {
            return platform.IsGetScoresBusy();
        }

        public static void CancelGetLeaderboardScores()
        {
            platform.CancelGetLeaderboardScores();
        }

        public static int LeaderboardStartIndex
        {
            get { return platform.LeaderboardStartIndex; }
        }
        #endregion //Leaderboards

        #region Main
        public static bool UseCommonStorageForDaily
        {
            get { return platform.UseCommonStorageForDaily; }
        }

        public static IEnumerator PushCommonStorage(byte[] data,
                                                    Action OnSuccess,
                                                    Action<PlatformPushCommonStorageResult> OnFailure)
        {
            // Unlike Save and Load, this returns the bare iterator without starting it; nothing
            // happens until the caller runs it, for example with StartCoroutine or by yielding it
            // from its own coroutine.
            return platform.PushCommonStorage(data, OnSuccess, OnFailure);
        }

        public static IEnumerator GetCommonStorage(Action<byte[]> OnSuccess, Action<PlatformGetCommonStorageResult> OnFailure)
        {
            return platform.GetCommonStorage(OnSuccess, OnFailure);
        }
        #endregion

        #region Miscs

        public static SystemLanguage GetSystemLanguage()
        {
            return platform.GetSystemLanguage();
        }

        public static bool IsInternetConnectionAvailable()
        {
            return platform.IsInternetConnectionAvailable();
        }

        public static bool IsConnectedToGameServer()
        {
            return platform.IsConnectedToGameServer();
        }

        public static uint GetServerTime()
        {
            return platform.GetServerTime();
        }

        /// <summary>
        /// Returns server time in the form of a DateTime.
        /// </summary>
        public static DateTime GetServerDateTime()
        {
            // Treats the value as whole seconds since the Unix epoch, so 86400 yields the epoch
            // plus one day. The result has DateTimeKind.Unspecified, so any conversion to local
            // time or UTC must be made explicitly.
            uint serverTime = GetServerTime();
            DateTime epoch             = new DateTime(1970, 1, 1);
            DateTime serverDateTime    = epoch.AddSeconds(serverTime);

            return serverDateTime;
        }

        public static string GetPlayerUsername()
        {
            return platform.GetPlayerUsername();
        }
        #endregion

        #region Lifecycle

        public static Coroutine EstablishInternetConnection(Action onSuccess, Action onFailure)
        {
            // Started on the platform component like Init; callers can yield on the returned
            // Coroutine or stop it with StopPlatformRoutine.
            return platform.StartCoroutine(platform.EstablishInternetConnection(onSuccess, onFailure));
        }

        public static bool IsEstablishInternetConnectionBusy()
        {
            return platform.IsEstablishInternetConnectionBusy();
        }

        public static Coroutine Login(Action onSuccess, Action onFailure)
        {
            return platform.StartCoroutine(platform.Login(onSuccess, onFailure));
        }

        public static bool IsLoginBusy()
        {
            return platform.IsLoginBusy();
        }

        public static Coroutine Logout(Action onSuccess, Action onFailure)
        {
            return platform.StartCoroutine(platform.Logout(onSuccess, onFailure));
        }

        #endregion

        #region Misc
        public static Coroutine Save(byte[] data, Action OnSuccess, Action<PlatformSaveResult> OnFailure)
        {
            // For DRMFreePlatform, the file write and the matching callback both happen inside
            // this call, because its Save routine finishes before its first yield.
            return platform.StartCoroutine(platform.Save(data, OnSuccess, OnFailure));
        }

        public static Coroutine Load(Action<byte[]> OnSuccess, Action<PlatformLoadResult> OnFailure)
        {
            return platform.StartCoroutine(platform.Load(OnSuccess, OnFailure));
        }

        /// <summary>
        /// Empty delegates, so raising them needs no null check; nothing in this class raises them.
        /// </summary>
        public static Action<bool> OnOverlayEvent = delegate { };
        public static Action<bool> OnBackgroundEvent = delegate { };

        public static bool SupportsResolutionChange
        {
            get { return platform.SupportsResolutionChange; }
        }

        public static bool SupportsLowPowerMode
        {
            get { return platform.SupportsLowPowerMode; }
        }

        #endregion

        #region Video playback
        public static Material LoadUIVideoPlayerMaterial()
        {
            return platform.LoadUIVideoPlayerMaterial();
        }

        public static bool VideoNeedsToBeFlipped()
        {
            return platform.VideoNeedsToBeFlipped();
        }

        /// <summary>
        /// Creates a platform video player.
        /// </summary>
        /// <returns> PlatformVideoPlayer - The platform video player.</returns>
        public static PlatformVideoPlayer CreateVideoPlayer()
        {
            // DRMFreePlatform returns a new DesktopVideoPlayer on each call.
            return platform.CreateVideoPlayer();
        }

        #endregion // Video playback
    }
}
