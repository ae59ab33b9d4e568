/*
 * Extension methods that replace one or two components of a Transform's world position, local
 * position, local scale or local Z rotation, while keeping the remaining components as they were.
 * Transform exposes these as Vector3 properties, so each method reads the current vector, builds a
 * new one with the replaced components, and assigns it back in a single write.
 */
using UnityEngine;

public static class TransformExtensions
{
    #region SET

    #region Position

    /// <summary>
    /// The world-position setters work in world space, so a parented transform can end up with a
    /// different localPosition.
    /// </summary>
    public static void SetPosX(this Transform t, float x)
    {
        t.position = new Vector3(x, t.position.y, t.position.z);
    }

    public static void SetPosY(this Transform t, float y)
    {
        t.position = new Vector3(t.position.x, y, t.position.z);
    }

    public static void SetPosZ(this Transform t, float z)
    {
        t.position = new Vector3(t.position.x, t.position.y, z);
    }

    public static void SetPosXY(this Transform t, float x, float y)
    {
        t.position = new Vector3(x, y, t.position.z);
    }

    /// <summary>
    /// Copies only X and Y from the target and keeps this transform's own Z, which keeps it on its
    /// current depth plane.
    /// </summary>
    public static void SetPosXY(this Transform t, Transform targetTransform)
    {
        // Delegates to the Vector3 overload, so both share the same keep-Z rule.
        t.SetPosXY(targetTransform.position);
    }

    public static void SetPosXY(this Transform t, Vector3 targetPosition)
    {
        t.position = new Vector3(targetPosition.x, targetPosition.y, t.position.z);
    }
    #endregion Position

    #region Local Position

    /// <summary>
    /// The local setters are relative to the parent; with no parent they match the world-position
    /// setters.
    /// </summary>
    public static void SetLocalPosX(this Transform t, float x)
    {
        t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
    }

    public static void SetLocalPosY(this Transform t, float y)
    {
        t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
    }

    public static void SetLocalPosZ(this Transform t, float z)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, z);
    }

    public static void SetLocalPosXY(this Transform t, float x, float y)
    {
        t.localPosition = new Vector3(x, y, t.localPosition.z);
    }

    public static void SetLocalPosXY(this Transform t, Vector3 targetLocalPosition)
    {
        t.localPosition = new Vector3(targetLocalPosition.x, targetLocalPosition.y, t.localPosition.z);
    }
    #endregion Local Position

    #region Scale

    /// <summary>
    /// Scale exists only as localScale here. Negative values mirror the object, which
    /// SideWallSpriteZone uses for flipping.
    /// </summary>
    public static void SetLocalScaleX(this Transform t, float x)
    {
        t.localScale = new Vector3(x, t.localScale.y, t.localScale.z);
    }

    public static void SetLocalScaleY(this Transform t, float y)
    {
        t.localScale = new Vector3(t.localScale.x, y, t.localScale.z);
    }

    public static void SetLocalScaleZ(this Transform t, float z)
    {
        t.localScale = new Vector3(t.localScale.x, t.localScale.y, z);
    }
    #endregion Scale

    #region EulerAngles

    /// <summary>
    /// Rebuilds the rotation from the current local Euler angles, which Unity derives from the
    /// stored quaternion, so X and Y may be read back as different but equivalent angles.
    /// </summary>
    public static void SetEulerAngleZ(this Transform t, float z)
    {
        t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, z);
    }

    #endregion EulerAngles

    #endregion SET
}
