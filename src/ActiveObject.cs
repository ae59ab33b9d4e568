/*
 * Switches a room object's behavior on and off. Normally it does this by activating or
 * deactivating ActivationObject; when the debug flag ForceEnableAllActiveObjects is set, it
 * toggles this component and the Animator found by GetComponentInChildren instead. Update calls
 * OnStartBehavior once, on the first frame enemies are not frozen. OnDisable clears that flag and
 * calls OnStopBehavior, so each re-enable starts the behavior again. The distance properties pick
 * horizontal or vertical values from the ResolutionAdjuster orientation.
 */
using UnityEngine;

public class ActiveObject : RoomObject {

    [System.NonSerialized]
    public Biome _biome;

    [SerializeField]
    protected Transform _activationOverrideTransform;

    protected float _activationDist = 1000;
    protected float _deactivationDist = 1000;

    protected float _verticalActivationDist = 2500;
    protected float _verticalDeactivationDist = 2500;

    public float ActivationDistance {
        get {
            // In a non-horizontal layout the larger vertical distance is used, e.g. 2500 instead
            // of 1000.
            return ResolutionAdjuster.Instance.Horizontal ? _activationDist : _verticalActivationDist;
        }
    }

    public float DeactivationDistance {
        get {
            return ResolutionAdjuster.Instance.Horizontal ? _deactivationDist : _verticalDeactivationDist;
        }
    }

    public Transform ActivationTransform {
        get {
            // Falls back to this object's own transform when no override is assigned in the
            // inspector.
            return _activationOverrideTransform == null ? transform : _activationOverrideTransform;
        }
    }

    public virtual GameObject ActivationObject {
        get {
            return gameObject;
        }
    }

    protected virtual void Awake() { }

    protected virtual void Start() { }

    private bool _startedBehavior = false;
    protected virtual void Update() {

        // Debug override should take precedence
        if (DebugHelper.Instance.ForceEnableAllActiveObjects) {
            // In debug mode Update never starts the behavior, so StartBehavior starts it directly.
            return;
        }

        if (!EnemyManager.Instance.Freeze) {
            // _startedBehavior keeps this to one call until OnDisable or StopBehavior clears it.
            if (!_startedBehavior) {
                OnStartBehavior();
                _startedBehavior = true;
            }
        }
    }

    protected virtual void OnStartBehavior() { }

    protected virtual void FixedUpdate() { }

    protected virtual void OnStopBehavior() { }

    protected virtual void OnDisable() {
        _startedBehavior = false;
        OnStopBehavior();
    }

    public void StartBehavior() {
        if (DebugHelper.Instance.ForceEnableAllActiveObjects) {
            enabled = true;

            Animator animator = GetComponentInChildren<Animator>();
            if (animator != null) {
                animator.enabled = true;
            }

            OnStartBehavior();
            _startedBehavior = true;
        }
        else {
            // Activation alone does not start the behavior; Update starts it on the next frame
            // without freeze.
            ActivationObject.SetActive(true);
        }
    }

    public virtual void StopBehavior() {
        if (DebugHelper.Instance.ForceEnableAllActiveObjects) {
            // Disabling a live component runs OnDisable, which already stops the behavior.
            bool stoppedByDisable = enabled && gameObject.activeInHierarchy;
            enabled = false;

            Animator animator = GetComponentInChildren<Animator>();
            if (animator != null){
                animator.enabled = false;
            }

            // A component that is already disabled or inactive gets no OnDisable callback, so the
            // behavior is stopped here instead, and it stops only once either way.
            if (!stoppedByDisable) {
                _startedBehavior = false;
                OnStopBehavior();
            }
        }
        else {
            // If this component sits under ActivationObject, deactivating it fires OnDisable,
            // which stops the behavior.
            ActivationObject.SetActive(false);
        }
    }

    public bool IsActive() {
        // In debug mode the objects stay active, so the component's enabled flag is what reports
        // activity.
        return DebugHelper.Instance.ForceEnableAllActiveObjects ? enabled : ActivationObject.activeSelf;
    }
}
