using System.Collections;
using UnityEngine;

/// <summary>
/// The bar that spans the screen and carries the ball. It never goes below its floor.
/// </summary>
public class FullWidthBarController : MonoBehaviour
{
    public static FullWidthBarController instance;

    public bool _controllable = true;
    public Transform _leftTransform;
    public Transform _rightTransform;
    public GameObject _mineralTallyContainerHUD;

    private float _minY = float.NegativeInfinity;
    public float MinY
    {
        get { return _minY; }
        set { _minY = value; }
    }

    private Coroutine _resetRoutine;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Moves the bar to the height, at once or over the time given.
    /// </summary>
    public void ResetBar(float y, float duration = 0f)
    {
        if (_resetRoutine != null)
        {
            StopCoroutine(_resetRoutine);
            _resetRoutine = null;
        }
        if (duration <= 0f)
        {
            transform.SetPosY(Mathf.Max(y, _minY));
        }
        else
        {
            _resetRoutine = StartCoroutine(MoveTo(y, duration));
        }
    }

    private IEnumerator MoveTo(float y, float duration)
    {
        float startY = transform.position.y;
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            transform.SetPosY(Mathf.Max(Mathf.Lerp(startY, y, t / duration), _minY));
            yield return null;
        }
        transform.SetPosY(Mathf.Max(y, _minY));
        _resetRoutine = null;
    }
}
