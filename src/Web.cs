/*
 * Catches the ball when it enters the web. The ball is snapped to the web's position, and both the
 * ball and the bar are frozen for 0.2 seconds before being released. After the ball leaves, the
 * web is ready to catch again half a second later.
 */
using UnityEngine;
using System.Collections;

public class Web : MonoBehaviour
{

    private FullWidthBarController _fullWidthBarController;

    private bool stopped;

    private void Awake()
    {
		_fullWidthBarController = FindObjectOfType<FullWidthBarController>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // While stopped is set, re-entries are ignored until Reset clears it.
        if (other.name.Equals("Ball") && !stopped)
        {
            StartCoroutine("StopBall");
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
		if (other.name.Equals("Ball"))
		{
            StartCoroutine("Reset");
        }
    }

    IEnumerator StopBall()
    {
        Vector3 ballSpawnPosition = transform.position;
        // The ball keeps its own z, so only its x and y jump to the web.
        ballSpawnPosition.z = Ball.instance.transform.position.z;
        Ball.instance.transform.position = ballSpawnPosition;
        _fullWidthBarController._controllable = false;
		Ball.instance._rigidbody2D.isKinematic = true;
        _fullWidthBarController.ResetBar(transform.position.y, 0.2f);
        stopped = true;
		yield return new WaitForSeconds(0.2f);
        _fullWidthBarController._controllable = true;
		Ball.instance._rigidbody2D.isKinematic = false;
    }

	IEnumerator Reset()
	{
		yield return new WaitForSeconds(0.5f);
        stopped = false;
    }
}
