/*
 * Repeating laser hazard. When its behavior starts, a coroutine shows an idle object for a
 * randomized wait, then a one-second pre-laser object, then the laser for the same wait, and then
 * starts itself again. Stopping the behavior ends the coroutine and hides all three objects. While
 * the laser object is active, Update raises the SFX manager's laser sound flag every frame. Start
 * checks the layer and pins the X position.
 */
using System.Collections;
using UnityEngine;

public class LevelLaser : ActiveObject
{
    public const float GLOBAL_X = -1923f;
    const float REPEAT_RATE = 2f;

    [SerializeField] GameObject _justHangingOutLastObj;
    [SerializeField] GameObject _preLaserObj;
    [SerializeField] GameObject _laserObj;
    SFXManager _sfxManager;
    [SerializeField] float _waitTime = 2f;

    protected override void Start()
    {
        base.Start();

        if (gameObject.layer != LayerMask.NameToLayer("Weapon"))
        {
            Debug.LogError("PacingLevelLaser not spawned on Weapon layer. PacingLevelLasers need to be spawned on Weapon layer so they collide with other level lasers");
        }

        // Randomizes the wait per instance; with the default of 2 the result falls between 1 and 3
        // seconds.
        _waitTime *= Random.Range(.5f, 1.5f);

        _sfxManager = SFXManager.Instance;

        // Overrides whatever X position the instance was spawned at.
        transform.SetPosX(-1925f);
    }

    protected override void Update()
    {
        base.Update();

        // The flag is set again on every frame the laser is visible, not only once when it turns
        // on.
        if (_laserObj.activeInHierarchy)
        {
            _sfxManager._laserVector._playSound = true;
        }
    }

    protected override void OnStartBehavior()
    {
        StartCoroutine(ToggleLaserState());
    }

    protected override void OnStopBehavior()
    {
        // The coroutine is stopped before the objects are hidden, so a pending step cannot switch
        // any of them back on.
        StopAllCoroutines();
        _justHangingOutLastObj.SetActive(false);
        _laserObj.SetActive(false);
        _preLaserObj.SetActive(false);
    }

    IEnumerator ToggleLaserState()
    {
        _justHangingOutLastObj.SetActive(true);
        yield return new EnemyWaitForSeconds(_waitTime);
        
        _justHangingOutLastObj.SetActive(false);
        _preLaserObj.SetActive(true);
        yield return new EnemyWaitForSeconds(1f); // Length of PreLaser animation
        
        _preLaserObj.SetActive(false);
        _laserObj.SetActive(true);
        SFXManager.Instance.PlayLaserStart();
        yield return new EnemyWaitForSeconds(_waitTime);

        _laserObj.SetActive(false);

        // Starting a fresh coroutine loops the cycle, and this one then ends. One full cycle lasts
        // _waitTime + 1 + _waitTime seconds.
        StartCoroutine(ToggleLaserState());
    }
}
