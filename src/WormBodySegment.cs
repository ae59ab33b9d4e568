using UnityEngine;

/// <summary>
/// A straight piece of a worm's body: from its position along its direction for its length. A
/// piece of no length marks a corner.
/// </summary>
public class WormBodySegment
{
    public Vector3 position;
    public Vector3 direction;
    public float length;

    public WormBodySegment(Vector3 position, Vector3 direction, float length)
    {
        this.position = position;
        this.direction = direction;
        this.length = length;
    }

    /// <summary>
    /// The direction a quarter turn anticlockwise: the worm's left.
    /// </summary>
    public Vector3 Left { get { return Quaternion.Euler(0, 0, 90) * direction; } }

    public Vector3 Right { get { return Quaternion.Euler(0, 0, -90) * direction; } }
}
