// Stand-in for 2D Toolkit (tk2d): sprites that hold their collection, sprite name, colour, scale and dimensions.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public Vector3 scale { get; set; } = Vector3.one;
    public tk2dSpriteCollectionData Collection { get; private set; }
    public string CurrentSpriteName { get; private set; }

    /// <summary>Shows the named sprite of the current collection; false for an empty name.</summary>
    public bool SetSprite(string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName))
            return false;
        CurrentSpriteName = spriteName;
        return true;
    }

    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        if (newCollection == null)
            return false;
        Collection = newCollection;
        return SetSprite(spriteName);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions { get; set; }
}
