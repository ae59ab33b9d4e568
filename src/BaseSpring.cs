using UnityEngine;

/// <summary>
/// A spring planted on a node: it acts on the ball or a creature that hits the node.
/// </summary>
public abstract class BaseSpring : MonoBehaviour
{
    /// <summary>
    /// A single-use spring is used up by its first hit.
    /// </summary>
    public abstract bool IsSingleUse { get; }

    public abstract void OnCreatureHit(PlantSwitch plant, Creature creature);

    public abstract void OnBallHit(PlantSwitch plant, Ball ball);
}
