/*
 * Replaces one axis of a Bounds' size and keeps the other two. The ref receiver means the change
 * is applied to the caller's struct rather than to a copy.
 */
using UnityEngine;

public static class BoundsExtensions
{
    public static void SetSizeX(this ref Bounds b, float x)
    {
        b.size = new Vector3(x, b.size.y, b.size.z);
    }

    public static void SetSizeY(this ref Bounds b, float y)
    {
        b.size = new Vector3(b.size.x, y, b.size.z);
    }

    public static void SetSizeZ(this ref Bounds b, float z)
    {
        b.size = new Vector3(b.size.x, b.size.y, z);
    }
}
