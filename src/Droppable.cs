/*
 * Moves an object to a random free landing spot with a short hop animation. Up to 20 random points
 * within dropRadius are tested with a circle of objectRadius against the EntireHole and Wall
 * layers. Holes hit along the way are recorded for a fallback that tries points on a ring around
 * each of them. The current position is the last resort. The hop, the horizontal move and a scale
 * punch then run together, and z ordering is refreshed before and after before OnFinishDrop fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Droppable : MonoBehaviour
{
    private const int MAX_PLACEMENT_ATTEMPTS = 20;

    /// <summary>
    /// Defaults to an empty delegate so it can be invoked with no subscriber.
    /// </summary>
    public System.Action OnFinishDrop = () => { };


    public void DropObject(float dropRadius, float objectRadius, Transform centerTransform = null)
    {
        List<Hole> holesViolated = new List<Hole>();

        // raycast against the hole
        Vector3? finalPosition;
        finalPosition = null;

        int placementAttemptCount = 0;
        while (!finalPosition.HasValue && placementAttemptCount < MAX_PLACEMENT_ATTEMPTS)
        {
            placementAttemptCount++;
            // Radius is drawn uniformly, not by area, so samples cluster toward the center.
            float randRadius = Random.Range(0f, dropRadius);
            float randAngle = Random.Range(0f, 2 * Mathf.PI);
            float xPos = Mathf.Cos(randAngle) * randRadius;
            float yPos = Mathf.Sin(randAngle) * randRadius;

            Vector3 dropPos = centerTransform == null ? transform.position : centerTransform.position;
            dropPos.x += xPos;
            dropPos.y += yPos;
            // A zero-distance CircleCast works as an overlap test at dropPos, one per layer.
            RaycastHit2D holeCollision = Physics2D.CircleCast(dropPos, objectRadius, Vector3.zero, 0f, 1 << LayerMask.NameToLayer("EntireHole"));
            RaycastHit2D wallCollision = Physics2D.CircleCast(dropPos, objectRadius, Vector3.zero, 0f, 1 << LayerMask.NameToLayer("Wall"));

            if (holeCollision.collider == null && wallCollision.collider == null)
            {
                finalPosition = dropPos;
            }
            else if (holeCollision.collider != null)
            {
                holesViolated.Add(holeCollision.transform.GetComponentInParent<Hole>());
            }
        }

        if (!finalPosition.HasValue)
        {
            foreach (Hole h in holesViolated)
            {
                if (h == null) continue;

                // Tries 24 points, 15 degrees apart from a random start, on a ring 2.5 beyond the
                // hole radius, testing only the point itself against walls.
                float offsetRadius = h.radius + 2.5f;
                float angleIncrement = 15f;
                float initialAngle = Random.Range(0, 360f);

                for (float angle = initialAngle; angle < initialAngle + 360f; angle += angleIncrement)
                {
                    float rad = angle / 180f * Mathf.PI;
                    float xPos = Mathf.Cos(rad) * offsetRadius;
                    float yPos = Mathf.Sin(rad) * offsetRadius;
                    Vector2 possiblePlacement = new Vector2(h.transform.position.x + xPos, h.transform.position.y + yPos);
                    Collider2D wallCollider = Physics2D.OverlapPoint(possiblePlacement, 1 << LayerMask.NameToLayer("Wall"));
                    if (wallCollider == null)
                    {
                        finalPosition = possiblePlacement;
                        // This exits only the angle loop, so the foreach goes on and the last hole
                        // that yields a point decides finalPosition.
                        break;
                    }
                }
            }
            if (! finalPosition.HasValue) {
                Debug.Log("REALLY REALLY COULDN'T FIND PLACE TO DROP SOMETHING");
                finalPosition = transform.position;
            }
        }


        // Drops z through the Vector2 cast.
        finalPosition = (Vector3)(Vector2)finalPosition.Value;


        // The hop rises 100 over 0.5 seconds with OutCubic, then falls 100 over 0.5 seconds with
        // InCubic, alongside the 1-second horizontal move.
        float verticalMovement = 100f;
        float duration = 1f;
        float goUpPercentage = .5f;
        float fallDownPercentage = .5f;


        UpdateStaticZObjects();
        UpdateVerticalZPosModifiers();

        // Blendable moves add together, so the vertical hop and the horizontal move run on the
        // same transform at once.
        transform.DOBlendableMoveBy(new Vector3(0f, verticalMovement, 0f), goUpPercentage * duration).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            transform.DOBlendableMoveBy(new Vector3(0f, -verticalMovement, 0f), fallDownPercentage * duration).SetEase(Ease.InCubic);
        });

        Vector3 moveBy = finalPosition.Value - transform.position;
        moveBy.z = 0f;
        transform.DOBlendableMoveBy(moveBy, duration).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            // Z ordering is refreshed again at the landing spot, once the full-duration move
            // completes.
            UpdateStaticZObjects();
            UpdateVerticalZPosModifiers();

            OnFinishDrop();
        }
        );
        // Punches x and y scale by 1 over the same second, with vibrato 1 and elasticity 1.
        transform.DOPunchScale(new Vector3(1f, 1f, 0f), duration, 1, 1f);
    }
    private void UpdateStaticZObjects()
    {
        StaticZOrderer[] allStaticZObjects = transform.GetComponentsInChildren<StaticZOrderer>();
        for (int i = 0; i < allStaticZObjects.Length; i++)
        {
            allStaticZObjects[i].ForceUpdateZ();
        }
    }

    private void UpdateVerticalZPosModifiers()
    {
        VerticalZPositionModifier[] allPosObjects = transform.GetComponentsInChildren<VerticalZPositionModifier>();
        for (int i = 0; i < allPosObjects.Length; i++)
        {
            allPosObjects[i].ForceUpdateZPosition();
        }
    }
}
