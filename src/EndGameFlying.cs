/*
 * Sets up and runs the end-game flight. SetupFlying activates the ball, then places this object
 * and the camera at the summit biome's top and starts the ball's flight knockup. It then moves the
 * ball to the forest biome's top, resets the full-width bar below it, and enables the bar two
 * seconds later. While active, Update pins the fly sprite to the camera's height once the sprite
 * reaches or drops below it. Awake stores the static Instance, so it refers to the last component
 * that woke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndGameFlying : MonoBehaviour
{
    static EndGameFlying _instance;
    public static EndGameFlying Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    public void SetupFlying()
    {
        PlayerState.instance.ActivateBall();

        Vector2 upPos = WorldSpawner.Instance._summitBossSpawnData._topOfBiomeTransform.position;
        transform.position = upPos;
        gameObject.SetActive(true);
        
        Ball.instance.ResetStateNewMountain();
        Ball.instance.transform.SetPosXY(upPos);

        Ball.instance.ForceDefaultPhysicsVars(false);
        Ball.instance.BeginFlightKnockup();

        Vector2 bottomPos = WorldSpawner.Instance._forestSpawnData._topOfBiomeTransform.position;
        // The first ResetBar argument sits 22 units below the forest top's y; a top at y 100 gives
        // 78.
        FullWidthBarController.instance.ResetBar(bottomPos.y - 22f, 0f);
        Ball.instance.transform.SetPosXY(bottomPos);
        FullWidthBarController.instance.MinY = WorldSpawner.Instance._bottomOfWorldTransform.position.y;

        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.MoveCameraInstantlyToPosition(upPos);

        StartCoroutine(DelayActivateBar());
    }

    void Update()
    {
        if(Ball.instance._flySprite.transform.position.y <= Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.y)
        {
            // Nothing here clears this flag, so once it is set the sprite stays pinned to the
            // camera's y on every later frame.
            Ball.instance.ForceStopModifyingYWhileFlying = true;
        }
        if(Ball.instance.ForceStopModifyingYWhileFlying)
        {
            Ball.instance._flySprite.transform.SetPosY(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.y);
        }
    }

    IEnumerator DelayActivateBar()
    {
        yield return new WaitForSeconds(2f);
        PlayerState.instance.ActivateBar();
    }

    public void DisableFlying()
    {
        gameObject.SetActive(false);
    }
}
