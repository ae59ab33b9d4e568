using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MD = System.Reflection.MethodInfo;
using System.Linq;

/// @ingroup CrossPlatform
/// @brief This is the base class for all crossplatform specific implementations to be completed. 
///         Abstract members MUST be overridden within all specific platforms, 
///         all virtual methods may optionally be overridden if need be.
namespace CrossPlatform
{
    /// <summary>
    /// Each subclass calls LeaderboardUpdate from its own update loop. That call is what steps the
    /// routines stored in the leaderboard fields.
    /// </summary>
    public abstract class BasePlatform : MonoBehaviour
    {
        #region Init

        /// <summary>
        /// Initializes the BasePlatform class.
        /// This function will be called by Platform.Init()
        /// </summary>
        /// <returns>If the platform was successfully initialized.</returns>
        public abstract IEnumerator Init();

        /// <summary>
        /// Returns if the platform system has been initialized.
        /// </summary>
        /// <value>true if initialized.</value>
        public abstract bool IsInitialized { get; }

        /// <summary>
        /// Shuts down the platform system.
        /// This will be called by Platform.Shutdown()
        /// </summary>
        public virtual void Shutdown() { }

        /// <summary>
        /// Gets the system's display ratio which is the ratio where the 
        /// referenced resolution width has been multiplied by the displayed 
        /// height to get the width the game would be rendered at if the 
        /// display ratio was considered 1.0
        /// 
        /// In most ways systems simply run at 1.0 and do not need to override this value.
        /// For systems such as iPad where the display in landscape mode would result in incorrect 
        /// resolution rendering for the game, this value can be used to automatically adjust 
        /// the reference resolution to produce correct aspects.
        /// For the UI the values will simply be adjusted if this value is applied to the camera
        /// ortho size along with ResolutionSettings.UIReferenceWidth if this value was not 1.0
        /// This will alter the viewable area of the camera.
        /// For the actual game, only ResolutionSettings.UIReferenceWidth should be altered.
        /// This will alter the aspect ratio to use for the game when determining construction of the level and camera movement logic.
        /// </summary>
        /// <returns>System display aspect value.</returns>
        public virtual float GetSystemDisplayRatio()
        {
            // 1 means the reference resolution is used unchanged.
            return 1;
        }

        //! @cond
        /// @brief Scans all types for a static constant field with the specified attribute.
        /// This will scan all types for any static constant field that has the specified attribute associated with it.
        /// When the first one is detected, the detected constant literal is returned
        /// @return The constant field with the specified attribute, or null if none was found.
        internal object GetConstantFieldWithAttribute<T>() where T : System.Attribute
        {
            // Only types in the assembly that contains this class are scanned. GetTypes gives no
            // guaranteed order, so if several constants carry the attribute, which one is returned
            // is not defined.
            object returnArg = null;
            Type[] allTypes = Assembly.GetExecutingAssembly().GetTypes();
            for (int i = 0, count = allTypes.Length; i < count; i++)
            {
                Type type = allTypes[i];
                FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                for (int j = 0, jCount = fields.Length; j < jCount; j++)
                {
                    FieldInfo field = fields[j];
                    object[] attributes = field.GetCustomAttributes(typeof(T), false);
                    // IsLiteral together with not IsInitOnly limits the match to const fields. A
                    // static readonly field with the attribute is skipped.
                    if ((null != attributes) && (attributes.Length > 0)
                        && (true == field.IsLiteral)
                        && (false == field.IsInitOnly))
                    {
                        returnArg = field.GetValue(null);
                        // This break only leaves the field loop. The null check below ends the
                        // type scan, so a matching constant whose value is null lets the scan
                        // continue.
                        break;
                    }
                }

                if (null != returnArg)
                {
                    break;
                }
            }

            return returnArg;
        }

        /// @brief Scans all types for the last one that implements the specified generic interface class, and returns an instance of it.
        /// @return Instance of the specified type, or null if one was not found.
        internal T FindAndCreateClassWithInterface<T>() where T : class
        {
            // selectedType is overwritten on every match, so the last implementing type in
            // GetTypes order wins. A type that does not implement T as an interface never matches,
            // and null is returned.
            T returnValue = default(T);
            Type selectedType = null;
            Type[] allTypes = Assembly.GetExecutingAssembly().GetTypes();
            for (int i = 0, count = allTypes.Length; i < count; i++)
            {
                Type type = allTypes[i];
                if(type == typeof(T))
                {
                    continue;
                }
                var interfaces = type.GetInterfaces();
                foreach (Type iface in interfaces)
                {
                    if (iface == typeof(T))
                    {
                        selectedType = type;
                        break;
                    }
                }
            }

            if (null != selectedType)
            {
                // The chosen type must be concrete and have a public parameterless constructor, or
                // CreateInstance throws.
                returnValue = Activator.CreateInstance(selectedType) as T;
            }

            return returnValue;
        }

        /// @brief Restores all PlatformAchievement structures from the given stats.
        virtual public void RestoreStatsFromLocalIfNecessary(List<PlatformAchievementData> stats)
        {
            // Every entry's _enumValue must already be a key created by InitializeAchievements, or
            // the lookup throws. The data subclass must match the achievement's kind, or the cast
            // yields null and reading it throws.
            for (int i = 0; i < stats.Count; ++i)
            {
                PlatformAchievementData data = stats[i];

                // Keys are the enum's numeric value, so the enum type itself plays no part in the
                // lookup.
                int intEnum = Convert.ToInt32(data._enumValue);
                BasePlatformAchievement achievement = _achievements[intEnum];

                if (achievement is PlatformAchievementInt)
                {
                    (achievement as PlatformAchievementInt)._currentValue = (data as PlatformAchievementDataInt)._currentValue;
                }
                else if (achievement is PlatformAchievementFloat)
                {
                    (achievement as PlatformAchievementFloat)._currentValue = (data as PlatformAchievementDataFloat)._currentValue;
                }

                _achievements[intEnum] = achievement;
            }
        }

        /// @brief Increments the specified PlatformAchievement by the specified int amount. Can be negative to decrement.
        /// @note The value is not actually committed until the CommitStats function is called.
        /// @sa CommitStats
        virtual public void IncrementStatInt(System.Enum name, int amount)
        {
            // The name must refer to an int achievement. A float one casts to null and throws
            // here. The change stays in memory until CommitStats, and int addition can wrap on
            // overflow.
            int intEnum = Convert.ToInt32(name);

            PlatformAchievementInt achievementInt = _achievements[intEnum] as PlatformAchievementInt;
            achievementInt._currentValue += amount;
            _achievements[intEnum] = achievementInt;
        }

        /// @brief Sets the specified int PlatformAchievement to the specified amount. 
        /// @note The value is not actually committed until the CommitStats function is called.
        /// @sa CommitStats
        virtual public void SetStatInt(System.Enum name, int amount)
        {
            // The name must refer to an int achievement. The change stays in memory until
            // CommitStats.
            int intEnum = Convert.ToInt32(name);

            PlatformAchievementInt achievementInt = _achievements[intEnum] as PlatformAchievementInt;
            achievementInt._currentValue = amount;
            _achievements[intEnum] = achievementInt;
        }

        /// @brief Increments the specified float PlatformAchievement by the specified float amount. Can be negative to decrement.
        /// @note The value is not actually committed until the CommitStats function is called.
        /// @sa CommitStats
        virtual public void IncrementStatFloat(System.Enum name, float amount)
        {
            // The name must refer to a float achievement. An int one casts to null and throws. The
            // change stays in memory until CommitStats.
            int intEnum = Convert.ToInt32(name);

            PlatformAchievementFloat achievementFloat = _achievements[intEnum] as PlatformAchievementFloat;
            achievementFloat._currentValue += amount;
            _achievements[intEnum] = achievementFloat;
        }

        /// @brief Sets the specified float PlatformAchievement to the specified amount. 
        /// @note The value is not actually committed until the CommitStats function is called.
        /// @sa CommitStats
        virtual public void SetStatFloat(System.Enum name, float amount)
        {
            // The name must refer to a float achievement. The change stays in memory until
            // CommitStats.
            int intEnum = Convert.ToInt32(name);

            PlatformAchievementFloat achievementFloat = _achievements[intEnum] as PlatformAchievementFloat;
            achievementFloat._currentValue = amount;
            _achievements[intEnum] = achievementFloat;
        }

        /// @brief Gets the value of the specified int PlatformAchievement.
        virtual public int GetStatInt(System.Enum name)
        {
            // Throws for an unknown name or for a float achievement.
            int intEnum = Convert.ToInt32(name);
            BasePlatformAchievement achievement = _achievements[intEnum];
            int returnValue = (achievement as PlatformAchievementInt)._currentValue;
            return returnValue;
        }

        /// @brief Gets the value of the specified float PlatformAchievement.
        virtual public float GetStatFloat(System.Enum name)
        {
            // Throws for an unknown name or for an int achievement.
            int intEnum = Convert.ToInt32(name);
            BasePlatformAchievement achievement = _achievements[intEnum];
            float returnValue = (achievement as PlatformAchievementFloat)._currentValue;
            return returnValue;
        }

        /// @brief Triggers an achievement to unlock to the player. 
        /// @note Can only be done for PlatformAchievementTriggerAchievement-s not int/float.
        virtual public void TriggerAchievement(System.Enum name)
        {
            // Does nothing on default framework - platform must override.
        }

        /// @brief Commits the current stats of our progress towards the underlying platform's achievements.
        virtual public void CommitStats() { }

        /// @brief Initializes our internal achievements by creating an enum values for each field that was applied with a PlatformAchievement shadow type attribute.
        internal void InitializeAchievements()
        {
            // Both collections are rebuilt from scratch, so calling this again drops in-memory
            // progress. Every value restarts at zero until RestoreStatsFromLocalIfNecessary runs.
            _achievements = new Dictionary<int, BasePlatformAchievement>();
            _achievementEnumValues = new List<System.Enum>();
            Type[] allTypes = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
            for (var typeIndex = 0; typeIndex < allTypes.Length; typeIndex++)
            {
                Type type = allTypes[typeIndex];
                // Only enums tagged with PlatformAchievementsAttribute are read.
                if (type.IsEnum)
                {
                    object[] classAttributes = type.GetCustomAttributes(typeof(PlatformAchievementsAttribute), false);
                    if ((classAttributes != null) && (classAttributes.Length > 0))
                    {
                        FieldInfo[] fields = type.GetFields();
                        if (fields != null)
                        {
                            for (var fieldIndex = 0; fieldIndex < fields.Length; fieldIndex++)
                            {
                                FieldInfo field = fields[fieldIndex];
                                // An enum's GetFields also returns its special backing value
                                // field. Skipping special names leaves only the declared members.
                                if (field.IsSpecialName)
                                {
                                    continue;
                                }
                                object[] fieldAttributes = field.GetCustomAttributes(typeof(PlatformAchievementTypeAttribute), false);
                                if (fieldAttributes != null)
                                {
                                    if (fieldAttributes.Length > 0)
                                    {
                                        BasePlatformAchievement newAchievement = null;
                                        // Only the first type attribute decides the kind. Extra
                                        // ones on the same member are ignored.
                                        object typeAttribute = fieldAttributes[0];
                                        if (typeAttribute is PlatformAchievementIntAttribute)
                                        {
                                            PlatformAchievementIntAttribute intAttribute = typeAttribute as PlatformAchievementIntAttribute;
                                            newAchievement = new PlatformAchievementInt()
                                            {
                                                _currentValue = 0,
                                                _unlockValue = intAttribute._unlockValue,
                                                _enumValue = (Enum.Parse(type, field.Name) as Enum)
                                            };
                                        }
                                        else if (typeAttribute is PlatformAchievementFloatAttribute)
                                        {
                                            PlatformAchievementFloatAttribute floatAttribute = typeAttribute as PlatformAchievementFloatAttribute;
                                            newAchievement = new PlatformAchievementFloat()
                                            {
                                                _currentValue = 0f,
                                                _unlockValue = floatAttribute._unlockValue,
                                                _enumValue = (Enum.Parse(type, field.Name) as Enum)
                                            };
                                        }
                                        else if (typeAttribute is PlatformAchievementTriggerAttribute)
                                        {
                                            // Achievements that trigger unlocking don't need to be created here, since they are not tracking an int or float value.
                                            continue;
                                        }
                                        else
                                        {
                                            Debug.LogWarning("The achievement " + field.Name + " has an unknown PlatformAchievementTypeAttribute applied to it and will be ignored internally");
                                        }

                                        // An unknown attribute type leaves newAchievement null, so
                                        // nothing is added for it.
                                        if (null != newAchievement)
                                        {
                                            // Members of different tagged enums that share a
                                            // numeric value produce the same key, and Add throws
                                            // on the second one. Trigger achievements never reach
                                            // this point.
                                            _achievements.Add(Convert.ToInt32(newAchievement._enumValue), newAchievement);
                                            _achievementEnumValues.Add(newAchievement._enumValue);
                                        }
                                    }
                                    else
                                    {
                                        Debug.LogWarning("The achievement " + field.Name + " does not have a PlatformAchievementTypeAttribute associated with it and therefore will be ignored internally");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds only int and float achievements, keyed by numeric enum value. Triggers are absent,
        /// so a lookup for one throws.
        /// </summary>
        internal Dictionary<int, BasePlatformAchievement> _achievements;
        protected List<Enum> _achievementEnumValues;
        //! @endcond

        #endregion
        #region Device Features

        /// @brief If this system configuration necessitates interactive touch controls as its primary input method or if it supports the modality.
        /// For a system such as iOS or Android this would return true as the system is primarily touch or it supports the modality
        /// For a system like Steam this would return false as touch is not available at baseline.
        virtual public bool SupportsTouch
        {
            get
            {
                return false;
            }
        }

        /// @brief If quitting and closing the application is supported via a menu button for this system.
        virtual public bool SupportsQuitButton
        {
            get
            {
                return false;
            }
        }

        /// @brief Changes the light bar color for controllers that support changing it on a given platform.
        virtual public void SetLightBarColor(int id, Color color)
        {
            // No light bars by default
        }

        /// @brief Sets the vibration values for both the high and low frequency motors for a given device (such as a gamepad).
        virtual public void SetVibration(int id, int leftMotor, int rightMotor)
        {
            // No feedback by default
        }

        virtual public bool NeedsInteractiveBackButton { get { return false; } }

        #endregion
        #region Leaderboards

        /// @brief Has leaderboards - shortcut method for those that would like to quickly check for SubmitLeaderboardScore, GetLeaderboardScores, and EstablishInternetConnection.
        /// @return true if the platform supports leaderboards, false if not.
        virtual public bool HasLeaderboards { get { return false; } }

        /// @brief Returns true if the platform has a data transfer for SubmitScore to the leaderboard running already.
        virtual public bool IsSubmitScoreBusy()
        {
            // A routine is busy from the moment it is stored until LeaderboardUpdate finishes it.
            return _submitLeaderboardRoutine != null;
        }

        /// @brief Submits the leaderboard score.
        /// @param        score           The score value to submit.
        /// @param        metaData        MetaData associated with the score entry.
        virtual public IEnumerator SubmitLeaderboardScore(PlatformLeaderboard leaderboard, int score, object metaData, System.Action<IPlatformLeaderboardEntry> OnSuccess, System.Action<PlatformSubmitScoreResult> OnFailure)
        {
            // The default reports failure on the first step, before any yield. OnFailure must
            // therefore be non-null.
            Debug.Log("Not yet implemented for " + GetType().ToString());
            OnFailure(PlatformSubmitScoreResult.GenericFailure);
            yield break;
        }

        /// @brief Cancels request attempting to submit the score to the leaderboard service (if any).
        public void CancelSubmitLeaderboardScore()
        {
            // Only drops the reference so LeaderboardUpdate stops stepping the routine. Later
            // steps, and any callbacks they would make, never run.
            _submitLeaderboardRoutine = null;
        }

        /// @brief Returns true if the platform has a data query for GetLeaderboardScores to the leaderboard running already.
        virtual public bool IsGetScoresBusy()
        {
            return _getLeaderboardRoutine != null;
        }

        /// @brief Get leaderboard scores for the specified leaderboard and query.
        /// @return A list of PlatformLeaderboardEntries which represent leaderboard results.
        virtual public IEnumerator GetLeaderboardScores(PlatformLeaderboard leaderboard, PlatformLeaderboardQuery leaderboardQuery, System.Action<List<IPlatformLeaderboardEntry>, int> OnSuccess, System.Action<PlatformGetScoresResult> OnFailure)
        {
            // The default reports failure on the first step. OnFailure must be non-null.
            Debug.Log("Not yet implemented for " + GetType().ToString());
            OnFailure(PlatformGetScoresResult.GenericFailure);
            yield break;
        }

        /// @brief Cancels request attempting to get the leaderboard scores from the service (if any).
        public virtual void CancelGetLeaderboardScores()
        {
            // Only drops the reference. The routine is not stepped again, so its callbacks never
            // fire.
            _getLeaderboardRoutine = null;
        }

        /// @brief The lower block id for the start of a platform's leaderboards.
        virtual public int LeaderboardStartIndex { get { return 0; } }

        /// @brief performs the logic of the PLatformInstance update of the leaderboards.
        /// This method is intended to be called by the Platform instance during the Update method.
        protected void LeaderboardUpdate()
        {
            // Each call advances each routine by exactly one step. A routine is cleared once it
            // finishes, which makes the matching busy check read false.
            if (_submitLeaderboardRoutine != null)
            {
                if (_submitLeaderboardRoutine.MoveNext() == false)
                {
                    _submitLeaderboardRoutine = null;
                }
            }

            if (_getLeaderboardRoutine != null)
            {
                if (_getLeaderboardRoutine.MoveNext() == false)
                {
                    _getLeaderboardRoutine = null;
                }
            }
        }

        internal IEnumerator _submitLeaderboardRoutine;
        internal IEnumerator _getLeaderboardRoutine;

        #endregion
        #region Common Storage

        /// @brief Does this platform system allow for use of the Common Storage System for daily commit entry logging?
        virtual public bool UseCommonStorageForDaily
        {
            get
            {
                return false;
            }
        }

        /// @brief Puts/ Pushes data to a common storage.
        virtual public IEnumerator PushCommonStorage(byte[] data, System.Action OnSuccess, System.Action<PlatformPushCommonStorageResult> OnFailure)
        {
            // Failure is reported on the first step. OnFailure must be non-null.
            Debug.Log("Push Common Storage not implemented");
            OnFailure(PlatformPushCommonStorageResult.GenericFailure);
            yield break;
        }

        /// @brief Gets data from a common storage.
        virtual public IEnumerator GetCommonStorage(System.Action<byte[]> OnSuccess, System.Action<PlatformGetCommonStorageResult> OnFailure)
        {
            // Failure is reported on the first step. OnFailure must be non-null.
            Debug.Log("Get Common Storage not implemented");
            OnFailure(PlatformGetCommonStorageResult.GenericFailure);
            yield break;
        }
        #endregion

        #region Utility

        /// @brief Returns the language for the underlying OS.
        virtual public SystemLanguage GetSystemLanguage()
        {
            return SystemLanguage.Unknown;
        }

        /// @brief This returns if there is an internet connection at all.
        /// This is the case where an internet connection is established via a router, and it can be used to communicate with other systems.
        /// This does not imply that the game has joined a server, it just means it is able to connect to one.
        /// If the game/platform requires a forced connection in the background for social systems/multiplayer use
        /// it is appropriate to return this as true as the process is automatically handled.
        /// When this is true, other calls may be made that depend on an internet connection (e.g. leaderboards use)
        /// When this is false, it may be beneficial to display a message to a user to verify they have wifi connectivity
        /// when prompted to perform an operation that requires an internet connection.
        virtual public bool IsInternetConnectionAvailable()
        {
            return false;
        }

        /// @brief This is specifically a game server check to see if we are connected or establishing a connection to a game server for the game via establish connection.
        virtual public bool IsConnectedToGameServer()
        {
            return false;
        }

        /// @brief Gets the server time from the platform services (if any).
        /// This is useful for Daily Puzzle operations as it allows one to detect when a new daily release has been performed.
        virtual public uint GetServerTime()
        {
            // 0 means no server time is available.
            return 0;
        }

        /// @brief Gets the player name of the current user that is logged on.
        virtual public string GetPlayerUsername()
        {
            // An empty name means no user is known.
            return string.Empty;
        }

        /// @brief Attempts to establish an internet connection to a game server and logs on the player.
        virtual public IEnumerator EstablishInternetConnection(System.Action onSuccess, System.Action onFailure)
        {
            Debug.Log("AttemptToEstablishInternetConnection not impletented");
            yield break;
        }

        /// @brief Returns true if the platform is in the middle of performing a network method such as authentication or uploading.
        /// For those systems this method returns true while handling logins, etc.
        /// In most cases this only returns true when doing crtitical calls that could interfere with loading or application flow.
        virtual public bool IsEstablishInternetConnectionBusy()
        {
            return false;
        }

        /// @brief Logs in the player on the platform (if needed).
        /// This will be done by establishing an internet connection to the game server.
        /// Call IsLoginBusy to wait until login has completed.
        virtual public IEnumerator Login(System.Action onSuccess, System.Action onFailure)
        {
            // The default fails at once on the first step. onFailure must be non-null.
            Debug.Log("Login not implemented");
            onFailure();
            yield break;
        }

        /// @brief Returns true if the plaform is performing a login operation.
        virtual public bool IsLoginBusy()
        {
            return false;
        }

        /// @brief Performs a logoff on the platform for the current player (if needed).
        /// On those platforms with authentication required operations (e.g. cloud saves), this method disconnects from the game server and clears 
        /// in memory access to that user's account such that logon must be called again to reconnect to the platform for those operations.
        /// This does not typically logoff of the OS. See IsLogoutBusy to wait until logout has completed.
        virtual public IEnumerator Logout(System.Action onSuccess, System.Action onFailure)
        {
            // The default fails at once on the first step. onFailure must be non-null.
            Debug.Log("Logout not implemented");
            onFailure();
            yield break;
        }

        /// @brief Returns true if the plaform is performing a logout operation.
        virtual public bool IsLogoutBusy()
        {
            return false;
        }
        #endregion

        #region Save Load Data
        virtual public IEnumerator Save(byte[] data, System.Action OnSuccess, System.Action<PlatformSaveResult> OnFailure)
        {
            // The default always fails. A platform with storage must override both Save and Load.
            OnFailure(PlatformSaveResult.GenericFailure);
            yield break;
        }

        virtual public IEnumerator Load(System.Action<byte[]> OnSuccess, System.Action<PlatformLoadResult> OnFailure)
        {
            // The default always fails on the first step. OnFailure must be non-null.
            OnFailure(PlatformLoadResult.GenericFailure);
            yield break;
        }
        #endregion

        #region Graphics Settings

        /// @brief If this platform supports changing the resolution of the render buffer via the Graphics settings.
        /// Some devices support different rendering resolutions to preserve battery or improve performance.
        virtual public bool SupportsResolutionChange
        {
            get
            {
                return false;
            }
        }

        /// @brief If this platform supports low power mode, which would greatly impact how particles and other performance items are rendered.
        virtual public bool SupportsLowPowerMode
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Video Player

        /// @brief Loads the UI video player material that this platform uses.
        virtual public Material LoadUIVideoPlayerMaterial()
        {
            // Resources.Load returns null when no material exists at this path.
            return Resources.Load<Material>(Platform.DefaultUIVideoMaterialResourcePath);
        }

        /// @brief Returns whether or not this platform requires that videos be flipped.
        virtual public bool VideoNeedsToBeFlipped()
        {
            return false;
        }

        /// @brief Creates a platform-specific video player.
        virtual public PlatformVideoPlayer CreateVideoPlayer()
        {
            // Logs a message and returns null, so callers must handle a missing video player.
            Platform.OnPlatformLog.Invoke("Platform does not have a VideoPlayer defined!");
            return null;
        }

        #endregion
    }
}
