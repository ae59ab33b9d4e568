/*
 * Decorative wall sprite whose _size picks one of four sprite-name lists and a fixed spacing
 * radius. PickRandomSprite sets a random name from the chosen list on the tk2dSprite, or hides the
 * object when that list is empty. RadiusForSize is static so that spawners can get a size's radius
 * before any instance exists; Radius is virtual so that subclasses can replace it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SideWallSprite : MonoBehaviour
{
    /// <summary>
    /// Chooses both the sprite list and the radius, so it must be set before PickRandomSprite runs.
    /// </summary>
    [Header("Size")]
    public SideWallSpriteSize _size;

    [Header("Sprite Names")]
    public List<string> _smallSpriteNames;
    public List<string> _mediumSpriteNames;
    public List<string> _largeSpriteNames;
    public List<string> _giantSpriteNames;

    /// <summary>
    /// Cached in Awake and fetched again on demand if it is still missing.
    /// </summary>
    tk2dSprite _sprite;

    protected virtual void Awake()
    {
        _sprite = GetComponent<tk2dSprite>();
    }

    public virtual int Radius()
    {
        return RadiusForSize(_size);
    }

    public virtual void PickRandomSprite(TSRandom rng)
    {
        // Covers calls made before Awake has cached the sprite.
        if (_sprite == null)
        {
            _sprite = GetComponent<tk2dSprite>();
        }

        List<string> spriteNames;
        switch (_size)
        {
            case SideWallSpriteSize.Small:
                spriteNames = new List<string>(_smallSpriteNames);
                break;

            case SideWallSpriteSize.Medium:
                spriteNames = new List<string>(_mediumSpriteNames);
                break;

            case SideWallSpriteSize.Large:
                spriteNames = new List<string>(_largeSpriteNames);
                break;

            case SideWallSpriteSize.Giant:
                spriteNames = new List<string>(_giantSpriteNames);
                break;
            
            // A size outside the four cases logs an error and leaves the sprite unchanged.
            default:
                Debug.LogError("Have not assigned appropriate size to SideWallSprite: " + _size);
                return;
        }

        // An empty name list hides the object instead of leaving a default sprite showing.
        if (spriteNames.Count > 0)
        {
            int randomIndex = rng.RandomRangeInt(0, spriteNames.Count);
            string randomSpriteName = spriteNames[randomIndex];

            _sprite.SetSprite(randomSpriteName);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Any size not listed falls through and gives 0, so it never blocks spacing checks.
    /// </summary>
    public static int RadiusForSize(SideWallSpriteSize size)
    {
        int radius = 0;

        switch (size)
        {
            case SideWallSpriteSize.Small:
                radius = 30;
                break;

            case SideWallSpriteSize.Medium:
                radius = 100;
                break;

            case SideWallSpriteSize.Large:
                radius = 130;
                break;

            case SideWallSpriteSize.Giant:
                radius = 140;
                break;
        }

        return radius;
    }
}
