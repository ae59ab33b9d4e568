/*
 * Lava hazard that removes itself at Start if its position overlaps a collider on the ObscureBall
 * layer. Otherwise it costs the ball one heart on the enter callback and again on every stay
 * callback. Exit does nothing.
 */
using UnityEngine;

public class BubblingLavaHole : MonoBehaviour, ICollidable
{
    void Start()
    {
        CheckForObstruction();
    }

    protected virtual void CheckForObstruction()
    {
        // Shifting 1 by the layer index builds a mask that contains only the ObscureBall layer.
        Collider2D overlapCollider = Physics2D.OverlapPoint(transform.position, 1<<LayerMask.NameToLayer("ObscureBall"));

        if (overlapCollider != null)
        {
            Destroy(gameObject);
        }
    }

    public void EnterAction(GameObject enterObject)
    {
        if (enterObject == Ball.instance.gameObject)
        {
            HeartManager.instance.TakeDamage(1);
        }
    }

    public void StayAction(GameObject stayObject)
    {
        if (stayObject == Ball.instance.gameObject)
        {
            HeartManager.instance.TakeDamage(1);
        }
    }

    public void ExitAction(GameObject exitObject)
    {
        
    }
}
