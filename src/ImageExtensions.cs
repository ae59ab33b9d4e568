/*
 * Color is a struct, so it is copied, its alpha changed, and then assigned back.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ImageExtensions
{
    public static void SetAlpha(this Image i, float a)
    {
        Color c = i.color;
        c.a = a;
        i.color = c;
    }
}
