using UnityEngine;

/// <summary>
/// This worm crawls forward for a short random duration, then turns at a 90 degree angle.
/// </summary>
public class NinetyWorm : WormBase
{
    /// <summary>
    /// Used both as the raycast length and as the spacing that sets how many body colliders exist.
    /// </summary>
    private const float WALL_COLLISION_CHECK_DISTANCE = 100;

    [SerializeField]
    private Vector2 turnTimeRange = new Vector2(1, 4);

    private Vector3 defaultDirection;
    private float turnTimer;
    private float _currentDesiredTime;

    private Quaternion rotation = Quaternion.identity;

    protected override void Awake()
    {
        base.Awake();

        // Every travel direction is the accumulated rotation applied to this vector, so the worm
        // starts out heading down.
        defaultDirection = Vector3.down;
        _currentDesiredTime = Random.Range(turnTimeRange.x, turnTimeRange.y);
    }

    //This process consists of moving forward and then testing to make sure there is no wall in front/on the side. 
    //If there is, we need to rotate 90 in the corresponding direction
    protected override void WormBehaviorUpdate()
    {
        // Length grows by _speed units per second with no cap in this method.
        CurrentDesiredLength += _speed * Time.deltaTime;

        //Test in front
        float _;
        bool isWallInFront = TestDirection(headSegment.direction, out _);
        if (isWallInFront)
        {
            //Had to stop. need to pick a direction
            float randomDirectionGo = Random.value < 0.5f ? -90 : 90;
            // This random turn is used only if both sides are blocked as well. Otherwise the open
            // side decides.
            TestSidesAndRotate(randomDirectionGo);
        }
        else
        {
            turnTimer += Time.deltaTime;
            if (turnTimer > _currentDesiredTime)
            {
                // Passing 0 keeps the heading when both sides are blocked. Rotate still adds
                // corner segments and restarts the timer.
                TestSidesAndRotate(0);
            }
        }
    }

    /// <summary>
    /// Overrides the amount of dummy colliders for the max necessary amount. Also sets whether the colliders are vulnerable.
    /// </summary>
    protected override void GenerateMaxNecessaryCollision(bool bodyIsVulnerable)
    {
        // One collider per 100 units of maximum length, truncated. For example, _maxLength 450
        // gives 4 colliders, and anything under 100 gives none.
        int numColliders = (int)(_maxLength / WALL_COLLISION_CHECK_DISTANCE);

        for (int i = 0; i < numColliders; i++)
        {
            GameObject newOb = new GameObject("WormBodyCollision");
            Rigidbody2D newRB = newOb.AddComponent<Rigidbody2D>();
            // Kinematic triggers are not pushed by physics and only report overlaps.
            newRB.isKinematic = true;
            BoxCollider2D newCollider = newOb.AddComponent<BoxCollider2D>();
            newCollider.isTrigger = true;
            // Placeholder size. UpdateCollision sets the real position and size every frame.
            newCollider.size = Vector2.one;
            newOb.transform.SetParent(transform);

            CreatureCollider creature = newOb.AddComponent<CreatureCollider>();
            creature._creature = this;
            creature._damagesPlayer = true;
            creature._isCreatureVulnerability = bodyIsVulnerable;

            WormCollider wormCol = newOb.AddComponent<WormCollider>();
            colliders.Add(wormCol);
        }
    }

    protected override void UpdateCollision()
    {
        // This loop records the positions and scales of the worm body segments and sets the colliders to these dimensions

        int currentColliderCount = 0;
        WormBodySegment nextPosSeg = headSegment;
        bool findNextLerpingSegment = true;

        //Start with end of body
        for (int bodySegIdx = bodySegments.Count - 1; bodySegIdx >= 0; bodySegIdx--)
        {
            WormBodySegment wormBodySegment = bodySegments[bodySegIdx];

            // Ignore the tail section
            if (currentColliderCount >= colliders.Count)
                continue;

            //Need to find index of segment, go back in list to find segment with nonzero length, and lerp that
            if (findNextLerpingSegment)
            {
                //Corner 
                if (Mathf.Approximately(wormBodySegment.length, 0) || bodySegIdx == 0)
                {
                    // Each box spans from a zero-length corner segment (or index 0) to the last
                    // chosen segment, covering one straight run.
                    Vector3 segSize = wormBodySegment.position - nextPosSeg.position;
                    segSize.x = Mathf.Abs(segSize.x);
                    segSize.y = Mathf.Abs(segSize.y);

                    WormCollider wormCol = colliders[currentColliderCount];
                    BoxCollider2D col = wormCol.ColliderObj as BoxCollider2D;
                    col.enabled = true;

                    col.transform.position = Vector3.Lerp(wormBodySegment.position, nextPosSeg.position, .5f);

                    // A straight axis-aligned run has almost no extent across it, so the worm
                    // width is used instead. A vertical run of 300 becomes a box _width by 300.
                    if (segSize.x < 1)
                        segSize.x = _width;
                    if (segSize.y < 1)
                        segSize.y = _width;
                    col.size = segSize;

                    currentColliderCount++;
                    findNextLerpingSegment = false;
                }
            }
            else if (wormBodySegment.length > Mathf.Epsilon)
            {
                nextPosSeg = wormBodySegment;
                findNextLerpingSegment = true;
            }
        }

        //Hide the rest of colliders
        for (; currentColliderCount < colliders.Count; currentColliderCount++)
        {
            // Unused colliders are disabled so they don't keep colliding at stale positions.
            colliders[currentColliderCount].ColliderObj.enabled = false;
        }
    }

    /// <summary>
    /// This method tests both sides to see if there is a wall. If both hit, rotate by the given amount. If neither hit, go in a random direction. Otherwise,
    /// go towards the available direction.
    /// </summary>
    private void TestSidesAndRotate(float rotationIfBothSidesHit)
    {
        //Test left and right
        float closestDist1 = float.MaxValue;
        bool hitSide1 = TestDirection(headSegment.Left, out closestDist1);
        float closestDist2 = float.MaxValue;
        bool hitSide2 = TestDirection(headSegment.Right, out closestDist2);

        //Check if both hit
        if (hitSide2 && hitSide1)
        {
            //both hit
            Rotate(rotationIfBothSidesHit);
        }
        else if (hitSide2 && !hitSide1)
        {
            //only the right side hit
            Rotate(90);
        }
        else if (!hitSide2 && hitSide1)
        {
            //only the left side hit
            Rotate(-90);
        }
        else
        {
            //Did not hit. Go random dir
            Rotate(Random.value < 0.5f ? -90 : 90);
        }
    }

    /// <summary>
    /// Checks to make sure a wall isn't in the way in the given direction. Finds closest dist to a wall.
    /// </summary>
    private bool TestDirection(Vector3 dir, out float closestDist)
    {
        bool hitWall = false;
        closestDist = float.MaxValue;

        // Perpendicular offsets of half the width, so the three rays start at both edges and the
        // centre of the body.
        Vector3 rightHalfDir = Quaternion.Euler(0, 0, 90) * dir;
        Vector3 leftHalfDir = Quaternion.Euler(0, 0, -90) * dir;
        float halfWidth = _width / 2;

        // A sphere cast seems to work sometimes, but is too inconsistent. Three raycasts accounts for the worm's size with pretty good accuracy
        RaycastHit2D rightResult = Physics2D.Raycast(_dummyTransform.position + rightHalfDir * halfWidth, dir, WALL_COLLISION_CHECK_DISTANCE, LineOfSightLayer);
        RaycastHit2D middleResult = Physics2D.Raycast(_dummyTransform.position, dir, WALL_COLLISION_CHECK_DISTANCE, LineOfSightLayer);
        RaycastHit2D leftResult = Physics2D.Raycast(_dummyTransform.position + leftHalfDir * halfWidth, dir, WALL_COLLISION_CHECK_DISTANCE, LineOfSightLayer);

        if (rightResult.collider != null)
            closestDist = Mathf.Min(closestDist, rightResult.distance);
        if (middleResult.collider != null)
            closestDist = Mathf.Min(closestDist, middleResult.distance);
        if (leftResult.collider != null)
            closestDist = Mathf.Min(closestDist, leftResult.distance);

        // closestDist stays at MaxValue only when no ray hit anything. Otherwise it holds the
        // nearest hit distance.
        hitWall = closestDist < float.MaxValue;

        return hitWall;
    }

    /// <summary>
    /// Rotates the direction as well as add points generated for process of smoothly rotating.
    /// </summary>
    private void Rotate(float rotationVal)
    {
        // The old heading must be read before the rotation changes, since the corner is built from
        // both headings.
        Vector3 oldDir = CalculateTravelVector();

        // Rotations accumulate, so steps of ±90 keep the heading on the axes starting from down.
        rotation *= Quaternion.Euler(0, 0, rotationVal);

        Vector3 newDir = CalculateTravelVector();

        AddSegmentsSmoothCorner(_dummyTransform.position, oldDir, newDir);

        turnTimer = 0;
        // Every turn, including a 0 turn, draws a new delay between turnTimeRange.x and
        // turnTimeRange.y.
        _currentDesiredTime = Random.Range(turnTimeRange.x, turnTimeRange.y);
    }

    //Utility
    protected override Vector3 CalculateTravelVector()
    {
        return rotation * defaultDirection;
    }
}
