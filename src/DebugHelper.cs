using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class DebugHelper : MonoBehaviour {
    public bool _godMode;
    public bool _forceEnableAllActiveObjects;
    public bool _forceSkipIntroMountain;
    public bool _showRoomObjectGizmo;
    public bool _showEnemyZoneGizmo;
    public bool _forceShowCursor;
    public bool _spawnTestLabsPrefab;
    public bool _spawnTestJumpChallenge;
    public bool _startWithAllSuits;
    public bool _testTitleCardAnimation;
    public bool _startAtAllSuitsShrine;
    public bool _lockCamera;
    public UpgradeType _debugUpgradeType;
    public AuraType _debugAuraType;
    public bool _showEntireMountain;
    public bool _skipIntroResourceFeedback;
    public bool _startInForest;
    public bool _spawnEnemyTestChamber;
    public bool _useDebugHeartCount;
    public bool _recordingMusicTransitions;
    public bool _triggerHolePunchers;
    public bool _forceToggleLoadout;

    [Range(1, 20)]
    public int _customNumStartingHearts = 3;
    private static DebugHelper _instance;

    [Range(0f, 1f)]
    public float _enemyTime;

    [Space(20)]
    [SerializeField]
    private float _debugMoveSpeed = 600f;

    public bool GodMode
    {
        get 
        {
#if UNITY_EDITOR
            return _godMode;
#else
            return false;
#endif
        }
    }

    public bool ForceEnableAllActiveObjects
    {
        get
        {
#if UNITY_EDITOR
            return _forceEnableAllActiveObjects;
#else
            return false;
#endif
        }
    }

    public bool ForceSkipIntroMountain
    {
        get
        {
#if UNITY_EDITOR
            return _forceSkipIntroMountain;
#else
            return false;
#endif
        }
    }

    public bool UseDebugHeartCount
    {
        get
        {
#if UNITY_EDITOR
            return _useDebugHeartCount;
#else
            return false;
#endif
        }
    }

    public bool StartWithAllSuits
    {
        get
        {
#if UNITY_EDITOR
            return _startWithAllSuits;
#else
            return false;
#endif
        }
    }

    public UpgradeType DebugUpgradeType
    {
        get
        {
#if UNITY_EDITOR
            return _debugUpgradeType;
#else
            return UpgradeType.None;
#endif
        }
    }

    public AuraType DebugAuraType
    {
        get
        {
#if UNITY_EDITOR
            return _debugAuraType;
#else
            return AuraType.None;
#endif
        }
    }

    public bool ForceToggleLoadout
    {
        get
        {
#if UNITY_EDITOR
            return _forceToggleLoadout;
#else
            return false;
#endif
        }
    }

    public static DebugHelper Instance
    {
        get { return _instance; }
    }

    public static void EnsureInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<DebugHelper>();
        }
    }

	void Awake () 
	{
        _instance = this;
	}

    void Start()
    {
        if (MusicMetronome.Instance != null)
        {
            MusicMetronome.Instance.OnStartMetronome += EndMoveSeed;
            MusicMetronome.Instance.OnStopMetronome += StartMoveSeed;
        }
    }

    public void ToggleGodMode()
    {
        _godMode = !_godMode;
    }

    public void ToggleAllSuits()
    {
        _startWithAllSuits = !_startWithAllSuits;
    }

    void Update ()
    {
    }

    public void SetUpBossTestItemState()
    {
        for (int i = 0, length = Random.Range(2, 5); i < length; i++)
        {
            HeartManager.instance.IncreaseHeartCount();
        }

        if (!_startWithAllSuits)
        {
            UpgradeManager.Instance.GrantRandomUpgradeSetForTestingBoss();
        }
        
        MineralScoreManager.Instance.AddMineralWorth(Random.Range(10, 50));
    }

    public void RegenWorld()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Reset()
    {
        _godMode = false;
        _forceEnableAllActiveObjects = false;
        _forceSkipIntroMountain = false;
        _showRoomObjectGizmo = false;
        _showEnemyZoneGizmo = false;
        _forceShowCursor = false;
        _lockCamera = false;
        _spawnTestLabsPrefab = false;
        _startWithAllSuits = false;
        _startAtAllSuitsShrine = false;
        _debugUpgradeType = UpgradeType.None;
        _debugAuraType = AuraType.None;
        _showEntireMountain = false;
        _skipIntroResourceFeedback = false;
        _startInForest = false;
        _useDebugHeartCount = false;
        _spawnEnemyTestChamber = false;
        _customNumStartingHearts = 3;
    }

    public void BeneDebugReset()
    {
        _forceSkipIntroMountain = true;
        _forceShowCursor = true;
        _skipIntroResourceFeedback = true;
    }

    public void GregLabsDebugReset()
    {
        _godMode = true;
        _forceShowCursor = true;
        _skipIntroResourceFeedback = true;
        _forceSkipIntroMountain = true;
        _startInForest = true;
        _showRoomObjectGizmo = true;
    }

    private void ToggleLockCamera()
    {
        _lockCamera = !_lockCamera;
        ProCamera2D.Instance.FollowHorizontal = !_lockCamera;
        ProCamera2D.Instance.FollowVertical = !_lockCamera;
    }


    private bool _moving;

    public bool IsMoving
    {
        get { return _moving; }
    }

    public void StartMoveSeed()
    {
        _moving = true;

        if (_recordingMusicTransitions)
        {
            TransitionRecorder.Instance.SaveTransitionData(false);
        }

        Ball.instance._waterRippleParticles.Stop();

        Ball.instance.gameObject.SetActive(false);
        FullWidthBarController.instance._leftTransform.gameObject.SetActive(false);
        FullWidthBarController.instance._rightTransform.gameObject.SetActive(false);
    }

    public void EndMoveSeed()
    {
        _moving = false;

        Ball.instance.gameObject.SetActive(true);
        FullWidthBarController.instance._leftTransform.gameObject.SetActive(true);
        FullWidthBarController.instance._rightTransform.gameObject.SetActive(true);

        if (_recordingMusicTransitions)
        {
            TransitionRecorder.Instance.RestoreLatestTransitionDataPhysics();
        }
    }
}
