using UnityEngine;

/// <summary>
/// One of the colliders that cover a worm's body.
/// </summary>
public class WormCollider : MonoBehaviour
{
    public Collider2D ColliderObj { get { return GetComponent<Collider2D>(); } }
}
