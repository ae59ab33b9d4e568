/*
 * A reusable spring that knocks creatures up on contact and launches the ball back to the vertical
 * world at speed 2000 for 1.5 seconds. Subclasses override LaunchToVerticalWorld to add to the
 * launch.
 */
using UnityEngine;

public class ReturnToWorldSpring : BaseSpring
{
    const float KNOCK_UP_SPEED = 2000f;
    const float KNOCK_UP_DURATION = 1.5f;

    public override bool IsSingleUse
    {
        get { return false; }
    }

    public override void OnCreatureHit(PlantSwitch plant, Creature creature)
    {
        creature.TrampolineKnockUp();
    }

    public override void OnBallHit(PlantSwitch plant, Ball ball)
    {
        LaunchToVerticalWorld();
    }

    protected virtual void LaunchToVerticalWorld()
    {
        VerticalWorldState.instance.BallReturnToVerticalWorldLaunch(KNOCK_UP_SPEED, KNOCK_UP_DURATION);
    }
}
