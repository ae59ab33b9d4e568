/*
 * A floor button that hides a set of holes while the ball rests on it. Entering shows the pressed
 * state and hides the holes. Leaving starts a flashing countdown, and the holes come back only
 * when it finishes. Update applies the hidden flag to every non-null hole each frame, so the flag
 * alone decides their state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisableHolesButton : MonoBehaviour {
    [SerializeField]
    private GameObject buttonUp;
    [SerializeField]
    private GameObject buttonDown;

    private bool holesHidden;
    private bool timerStarted;
    private int hideTimer;
    private float totalSecondsWaited;

    [SerializeField]
    private GameObject[] hideyHoles;


    private void Update()
    {
        if (holesHidden)
        {
            foreach (GameObject g in hideyHoles)
            {
                if (g != null)
                {
                    g.SetActive(false);
                }
            }

        }
        else
        {
            foreach (GameObject g in hideyHoles)
            {
                if (g != null)
                {
                    g.SetActive(true);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The ball is matched by name against the singleton ball's object, so any collider with
        // that name also counts.
        if (other.name == Ball.instance.gameObject.name)
        {
            {
                // A flash routine left from an earlier exit would show the holes under the ball.
                StopAllCoroutines();
                buttonUp.SetActive(false);
                buttonDown.SetActive(true);
                holesHidden = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == Ball.instance.gameObject.name)
        {
            FlashOther();
        }
    }

    private void FlashOther()
    {
        StartCoroutine("AoeDelay");
    }

    IEnumerator AoeDelay()
    {
        // There are fourteen rounds of up then down, each wait lasting 0.5/i seconds: 0.5, 0.25
        // and so on down to about 0.036. The flashing speeds up, and the whole sequence lasts
        // about 3.25 seconds.
        for (int i = 1; i < 15; i++)
        {
            float waitTime = (0.5f / i);
            buttonUp.SetActive(true);
            buttonDown.SetActive(false);
            yield return new WaitForSeconds(waitTime);
            buttonUp.SetActive(false);
            buttonDown.SetActive(true);
            yield return new WaitForSeconds(waitTime);
        }

        holesHidden = false;
    }
}
