/*
 * Extension methods that change one component of a tk2dSprite's scale or color alpha. Each reads
 * the struct property, edits a copy and assigns it back.
 */
using UnityEngine;

public static class tk2dSpriteExtensions
{
    #region Scale

    public static void SetScaleX(this tk2dSprite s, float x)
    {
        s.scale = new Vector3(x, s.scale.y, s.scale.z);
    }

    public static void SetScaleY(this tk2dSprite s, float y)
    {
        s.scale = new Vector3(s.scale.x, y, s.scale.z);
    }

    public static void SetScaleZ(this tk2dSprite s, float z)
    {
        s.scale = new Vector3(s.scale.x, s.scale.y, z);
    }
    #endregion Scale

    #region Color

    /// <summary>
    /// Changes only the alpha channel and keeps the sprite's RGB tint.
    /// </summary>
    public static void SetAlpha(this tk2dSprite s, float a)
    {
        Color color = s.color;
        color.a = a;
        s.color = color;
    }

    #endregion Color
}
