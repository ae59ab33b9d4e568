/*
 * Volcano variant of the side-wall sprite that shows a particle effect in place of a tk2dSprite.
 * Start destroys any instance whose X position lies outside -2000 to -20. Every listed size uses a
 * spacing radius of 50, and picking a "sprite" spawns a child lava effect chosen by size.
 */
using UnityEngine;

public class VolcanoSideWallSprite : SideWallSprite
{
    /// <summary>
    /// Left empty so the base class does not look up a tk2dSprite, which this variant never uses.
    /// </summary>
    protected override void Awake()
    {

    }

    void Start()
    {
        // Both bounds are exclusive; an instance at exactly -2000 or -20 is kept.
        if (transform.position.x < -2000f || transform.position.x > -20f)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Every listed size gives 50, and any other value gives 0.
    /// </summary>
    public override int Radius()
    {
        int radius = 0;

        switch (_size)
        {
            case SideWallSpriteSize.Small:
                radius = 50;
                break;

            case SideWallSpriteSize.Medium:
                radius = 50;
                break;

            case SideWallSpriteSize.Large:
                radius = 50;
                break;

            case SideWallSpriteSize.Giant:
                radius = 50;
                break;
        }

        return radius;
    }

    /// <summary>
    /// Ignores rng, so the result depends on _size alone: Small and Medium get the large lava
    /// bubble, and every other size gets steam.
    /// </summary>
    public override void PickRandomSprite(TSRandom rng)
    {
        GameObject prototype = null;
        if (_size == SideWallSpriteSize.Small)
        {
            prototype = PrefabManager.instance._lavaBubbleLargeFX;
        }
        else if (_size == SideWallSpriteSize.Medium)
        {
            prototype = PrefabManager.instance._lavaBubbleLargeFX;
        }
        else if (_size == SideWallSpriteSize.Large)
        {
            prototype = PrefabManager.instance._lavaSteamFX;
        }
        else
        {
            prototype = PrefabManager.instance._lavaSteamFX;
        }

        GameObject particleSystem = Instantiate<GameObject>(prototype);
        particleSystem.transform.parent = transform;
        // Zeroing the local position after parenting centres the effect on this object.
        particleSystem.transform.localPosition = Vector3.zero;
    }
}
