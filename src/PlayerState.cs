/*
 * Turns the ball and the bar on or off through their static instance fields, which must be set
 * before any call. The last PlayerState to wake becomes instance.
 */
using UnityEngine;

/// <summary>
/// Switches the player's ball and bar on and off.
/// </summary>
public class PlayerState : MonoBehaviour
{
    public static PlayerState instance;

    private void Awake()
    {
        instance = this;
    }

    public void ActivateBall()
    {
        Ball.instance.gameObject.SetActive(true);
    }

    public void ActivateBar()
    {
        FullWidthBarController.instance.gameObject.SetActive(true);
    }

    public void ActivateBallAndBar()
    {
        ActivateBall();
        ActivateBar();
    }

    public void DeactivateBallAndBar()
    {
        Ball.instance.gameObject.SetActive(false);
        FullWidthBarController.instance.gameObject.SetActive(false);
    }
}
