using UnityEngine;

/// <summary>
/// The Inchworm is an enemy that slowly and gradually crawls toward the nearest target it can see, constantly changing its size as it crawls forward.
/// </summary>
public class InchWorm : WormBase
{
    private float prevLength;
    /// <summary>
    /// How fast the worm inches forward.
    /// </summary>
    public float inchSpeed = 100;

    //LogicBehaviour
    protected override void WormBehaviorUpdate()
    {
        // Length swings between 50 and 250: with inchSpeed 100 it grows for 2 seconds, then
        // shrinks for 2, so one full inch takes 4 seconds.
        CurrentDesiredLength = 50 + Mathf.PingPong(inchSpeed * Time.time, 200);

        // Inching
        if (prevLength < CurrentDesiredLength)
        {
            // The worm moves and steers only while its length is growing, and stalls while the
            // length shrinks, which gives the inching motion.
            _speed = 100;
            _maxAngleChange = 1;
        }
        else
        {
            _speed = 0;
            _maxAngleChange = 0;
        }

        // Kept for next frame's comparison. On the first frame it is 0, so the worm counts as
        // growing.
        prevLength = CurrentDesiredLength;
    }


    //Utility
    protected override Vector3 CalculateTravelVector()
    {
        // Only move toward the target if you have line of sight, otherwise keep going where you are going
        GameObject nearestEnemyTarget = EnemyManager.Instance.GetNearestEnemyTarget(transform.position);
        Vector3 newTravelVector = PreviousTravelVector;
        if (nearestEnemyTarget != null)
        {
            bool isLineOfSight = Physics2D.Linecast(_dummyTransform.position, nearestEnemyTarget.transform.position, LineOfSightLayer).collider == null;

            // Check to see if an obstacle is blocking
            if(isLineOfSight)
                newTravelVector = DoFollowTargetMovement(nearestEnemyTarget.transform.position);
        }

        return newTravelVector;
    }

    private Vector3 DoFollowTargetMovement(Vector3 nearestTarget)
    {
        Vector3 previousDir = PreviousTravelVector;
        Vector3 newDesiredDir = (nearestTarget - _dummyTransform.position).normalized;
        newDesiredDir.z = 0;
        float angle = Vector2.Angle(previousDir, newDesiredDir);

        Vector3 newTravelVector;
        if(Mathf.Abs(angle) > _maxAngleChange)
        {
            //Find out which rotation direction is closer
            float dir;
            // Vector2.Angle is unsigned, so the sign of the cross product's z picks whether to
            // turn counterclockwise or clockwise.
            if(Vector3.Cross(previousDir, newDesiredDir).z > 0)
            {
                dir = 1;
            }
            else
            {
                dir = -1;
            }

            // Rotate towards the target
            Vector3 rotatedVector = Quaternion.Euler(0, 0, _maxAngleChange * dir) * previousDir;
            newTravelVector = rotatedVector;
        }
        else
        {
            // Within one step of the target heading, snap straight at the target instead of
            // rotating.
            newTravelVector = ((Vector2)nearestTarget - (Vector2)_dummyTransform.position).normalized;
        }

        newTravelVector.Normalize();

        return newTravelVector;
    }
}
