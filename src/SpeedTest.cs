/*
 * Caps the ball's spin and logs how far the ball travels in the first second after a key press.
 * Update records presses, and FixedUpdate clamps the angular velocity and then runs the single
 * one-second measurement.
 */
using UnityEngine;

public class SpeedTest : MonoBehaviour {

    private Vector2 startPos;
    private Vector2 endPos;

    private float startTime;
    private float endTime;
    private bool keyPressed;
    private bool keyDownSinceStep;
    private bool timeTaken;

    private float pixelsPerSecond;

    [SerializeField]
    private float terminalVelocity;

    // Use this for initialization
    void Start () {
	
	}
	
	// A key press lasts one rendered frame, which may have no fixed step, so it is kept for the next step.
	void Update () {
		keyDownSinceStep |= Input.anyKeyDown;
	}

	void FixedUpdate () {

        // Angular velocity is clamped to plus or minus terminalVelocity: with 300, a spin of -450
        // becomes -300, and values inside the range are left alone.
        if (Ball.instance._rigidbody2D.angularVelocity > terminalVelocity)
        {
            Debug.Log("TERM VELO IS REACHED");
            Ball.instance._rigidbody2D.angularVelocity = terminalVelocity;
        }

        if (Ball.instance._rigidbody2D.angularVelocity < (terminalVelocity * -1))
        {
            Debug.Log("TERM VELO IS REACHED");
            Ball.instance._rigidbody2D.angularVelocity = (terminalVelocity * -1);
        }

        endPos = Ball.instance.transform.position;


        if (keyDownSinceStep)
        {
            keyDownSinceStep = false;
            startTime = Time.time;
            startPos = Ball.instance.transform.position;
            keyPressed = true;
        }

        // Each new press restarts the window, so the logged distance covers one second after the
        // last press before it elapsed; timeTaken blocks any later measurement.
        if (keyPressed && Time.time >= startTime + 1 && !timeTaken)
        {
            pixelsPerSecond = Vector2.Distance(startPos, endPos);
            Debug.Log("*----------------------------*");
            Debug.Log("PIXELS PER SECOND: "+pixelsPerSecond);
            Debug.Log("START POSITION: "+startPos);
            Debug.Log("END POSITION: "+endPos);
            Debug.Log("*----------------------------*");
            timeTaken = true;
        }

    }
}
