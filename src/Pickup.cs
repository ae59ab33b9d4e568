/*
 * Base class for collectibles that call PickUp once, when a Ball that is on the bar touches the
 * trigger.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
    private bool _pickedUp = false;
    
    private void OnTriggerEnter2D(Collider2D other) {
        Ball ball = other.GetComponent<Ball>();
        if (!_pickedUp && ball != null && ball.IsOnBar) {
            _pickedUp = true;

            PickUp();
        }
    }

    /// <summary>
    /// Checking on stay too means a ball already inside the trigger still collects once it reaches
    /// the bar.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other) {
        Ball ball = other.GetComponent<Ball>();
        if (!_pickedUp && ball != null && ball.IsOnBar) {
            _pickedUp = true;

            PickUp();
        }
    }

    protected virtual void PickUp() { }
}
