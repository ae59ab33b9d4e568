/*
 * Spawns one decorative side-wall sprite at a random point inside the rectangle set by two corner
 * transforms. A candidate point is accepted only if it lies inside a Wall collider, six probe
 * points around it are also inside walls, and it does not overlap the radius of any sprite already
 * placed. On success, a biome-specific prefab is instantiated there, given a random mirror, the
 * zone's size and a random sprite, and is parented to the zone. Area returns the rectangle's size.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideWallSpriteZone : MonoBehaviour
{
    [SerializeField] SideWallSpriteSize _size;
    [SerializeField] Transform _bottomLeft;
    [SerializeField] Transform _topRight;
    /// <summary>
    /// One-slot buffer reused by every overlap query; only whether the count is nonzero matters, so
    /// one slot is enough.
    /// </summary>
    Collider2D[] result = new Collider2D[1];

    /// <summary>
    /// Returns null when all 20 attempts fail or the biome has no prefab, so callers must handle
    /// null. The caller owns otherSprites and should add the returned sprite so later calls keep
    /// their spacing.
    /// </summary>
    public SideWallSprite SpawnSprite(List<SideWallSprite> otherSprites, Biome biome, TSRandom rng)
    {
        bool succeed = false;
        int MAX_ATTEMPTS = 20;
        int attempts = 0;
        Vector3 position = Vector3.zero;
        int wallLayer = 1 << LayerMask.NameToLayer("Wall");
        
        while (!succeed && attempts < MAX_ATTEMPTS)
        {
            attempts++;

            // Samples uniformly between the corner transforms' world positions.
            float randomX = rng.RandomRangeFloat(_bottomLeft.position.x, _topRight.position.x);
            float randomY = rng.RandomRangeFloat(_bottomLeft.position.y, _topRight.position.y);
            position = new Vector3(randomX, randomY, 0);
            succeed = true;

            float radius = SideWallSprite.RadiusForSize(_size);

            // The center must be inside a wall first; otherwise the else branch rejects the point
            // at once.
            int collisions = Physics2D.OverlapPointNonAlloc(position, result, wallLayer);

            if (collisions > 0)
            {
                // The probes sit 40 units beyond the sprite's radius; for Medium (radius 100) they
                // are 140 units out on each axis.
                float edgeAmount = radius + 40f;

                // Probes are checked right, left, then the four diagonals; there is no straight up
                // or down probe. The first probe that misses a wall rejects the point.
                Vector2 rightPos = (Vector2)position + new Vector2(edgeAmount, 0);
                collisions = Physics2D.OverlapPointNonAlloc(rightPos, result, wallLayer);

                if (collisions == 0)
                {
                    succeed = false;
                    continue;
                }

                Vector2 leftPos = (Vector2)position + new Vector2(-edgeAmount, 0);
                collisions = Physics2D.OverlapPointNonAlloc(leftPos, result, wallLayer);

                if (collisions == 0)
                {
                    succeed = false;
                    continue;
                }
                
                Vector2 topRightPos = (Vector2)position + new Vector2(edgeAmount, edgeAmount);
                collisions = Physics2D.OverlapPointNonAlloc(topRightPos, result, wallLayer);

                if (collisions == 0)
                {
                    succeed = false;
                    continue;
                }

                Vector2 bottomRightPos = (Vector2)position + new Vector2(edgeAmount, -edgeAmount);
                collisions = Physics2D.OverlapPointNonAlloc(bottomRightPos, result, wallLayer);

                if (collisions == 0)
                {
                    succeed = false;
                    continue;
                }

                Vector2 bottomLeftPos = (Vector2)position + new Vector2(-edgeAmount, -edgeAmount);
                collisions = Physics2D.OverlapPointNonAlloc(bottomLeftPos, result, wallLayer);

                if (collisions == 0)
                {
                    succeed = false;
                    continue;
                }

                Vector2 topLeftPos = (Vector2)position + new Vector2(-edgeAmount, edgeAmount);
                collisions = Physics2D.OverlapPointNonAlloc(topLeftPos, result, wallLayer);

                if (collisions == 0)
                {
                    succeed = false;
                    continue;
                }
            }
            else
            {
                // Continue returns to the loop condition, so each rejection still uses up one of
                // the 20 attempts.
                succeed = false;
                continue;
            }

            if (succeed)
            {
                // Spacing test: for example, a Small sprite (30) next to an existing Medium sprite
                // (100) must be at least 130 units away.
                for (int i = 0; i < otherSprites.Count; i++)
                {
                    SideWallSprite otherSideWallSprite = otherSprites[i];
                    float distance = Vector2.Distance(position, otherSideWallSprite.transform.position);
                    float combinedRadius = radius + otherSideWallSprite.Radius();

                    // Exactly equal distance is allowed; only distances strictly less than the sum
                    // fail.
                    if (distance < combinedRadius)
                    {
                        succeed = false;
                        break;
                    }
                }
            }
        }

        SideWallSprite sideWallSprite = null;

        if (succeed)
        {
            GameObject prefabGO = null;
            // Some biomes share a prefab; an unlisted biome logs an error, leaves prefabGO null
            // and returns null.
            if (biome == Biome.UnlockingKillEnemies || biome == Biome.TutorialNightIntro)
            {
                prefabGO = PrefabManager.instance._sideWallSpritePrairie;
            }
            else if (biome == Biome.Forest)
            {
                prefabGO = PrefabManager.instance._sideWallSpriteForest;
            }
            else if (biome == Biome.Jungle)
            {
                prefabGO = PrefabManager.instance._sideWallSpriteJungle;
            }
            else if (biome == Biome.Desert)
            {
                prefabGO = PrefabManager.instance._sideWallSpriteDesert;
            }
            else if (biome == Biome.Snow || biome == Biome.SummitBoss)
            {
                prefabGO = PrefabManager.instance._sideWallSpriteSnow;
            }
            else if (biome == Biome.Volcano)
            {
                prefabGO = PrefabManager.instance._sideWallSpriteVolcano;
            }
            else
            {
                Debug.LogError("Have not defined biome before for SideWallSpriteZone for biome: " + biome);
            }

            if (prefabGO != null)
            {
                GameObject wallSpriteGO = Instantiate<GameObject>(prefabGO, position, Quaternion.identity);
                sideWallSprite = wallSpriteGO.GetComponent<SideWallSprite>();

                // Mirrors about half of the spawns. The X scale is set to -1 outright, not
                // negated, so any existing X scale magnitude is replaced.
                if (rng.Value > .5f)
                {
                    sideWallSprite.transform.SetLocalScaleX(-1f);
                }

                // The size must be assigned before PickRandomSprite, because that method reads
                // _size to choose its list.
                sideWallSprite._size = _size;
                sideWallSprite.PickRandomSprite(rng);

                // Setting the parent after placement keeps the sprite's world position.
                sideWallSprite.transform.parent = transform;
            }
        }

        return sideWallSprite;
    }

    public float Area()
    {
        // Absolute values make the result independent of which corner is actually further right or
        // higher.
        float width = Mathf.Abs(_topRight.position.x - _bottomLeft.position.x);
        float height = Mathf.Abs(_topRight.position.y - _bottomLeft.position.y);

        float area = width * height;

        return area;
    }
}
