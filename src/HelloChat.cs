/*
 * Counts how often the ball enters this trigger while on the bar and shows a help bubble once that
 * count reaches _attemptsBeforeHelp. It hides the bubble again after it has been visible for
 * _readTime seconds.
 */
using UnityEngine;

public class HelloChat : MonoBehaviour
{

    private int _failCount;
    [SerializeField] private int _attemptsBeforeHelp;
    [SerializeField] private GameObject _speechBubble;

    private float _readTimer; 
    [SerializeField] private float _readTime = 500f; 

    // Use this for initialization
    void Start()
    {
        _speechBubble.SetActive(false);
        _readTimer = _readTime;
    }

    // Update is called once per frame
    void Update()
    {
        if(_speechBubble.activeInHierarchy)
        {
            _readTimer -= Time.deltaTime;
            if(_readTimer <= 0f)
            {
                _speechBubble.SetActive(false);
                // The timer is refilled on hiding, but the fail count is not reset, so the next
                // qualifying entry shows the bubble again.
                _readTimer = _readTime;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Ball ball = other.GetComponent<Ball>();
        if(ball != null && ball.IsOnBar)
        {
            _failCount++;
            if(_failCount >= _attemptsBeforeHelp)
            {
                _speechBubble.SetActive(true);
            }
        }
    }
}
