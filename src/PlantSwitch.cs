using UnityEngine;

/// <summary>
/// A node things are planted on. A planted spring acts on the ball or a creature that enters the
/// node's trigger, and a single-use one is then gone.
/// </summary>
public class PlantSwitch : MonoBehaviour
{
    [SerializeField]
    private BaseSpring _spring;

    public bool IsPlanted { get { return _spring != null; } }

    public void Plant(BaseSpring spring)
    {
        _spring = spring;
    }

    /// <summary>
    /// Removes whatever is planted.
    /// </summary>
    public void Clear()
    {
        if (_spring != null)
        {
            Destroy(_spring.gameObject);
            _spring = null;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (_spring == null)
        {
            return;
        }
        Ball ball = other.GetComponent<Ball>();
        Creature creature = other.GetComponent<Creature>();
        if (ball != null)
        {
            _spring.OnBallHit(this, ball);
        }
        else if (creature != null)
        {
            _spring.OnCreatureHit(this, creature);
        }
        else
        {
            return;
        }
        if (_spring.IsSingleUse)
        {
            Clear();
        }
    }
}
