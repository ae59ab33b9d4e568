using UnityEngine;

/// <summary>
/// A wall of the mountain, whose vertices are tinted for the biome it stands in.
/// </summary>
public class SideWall : MonoBehaviour
{
    private static readonly Color InsideColor = new Color(0.45f, 0.4f, 0.4f, 1f);

    private Color _vertexColor = Color.white;
    public Color VertexColor { get { return _vertexColor; } }

    /// <summary>
    /// Walls inside the mountain are darkened; elsewhere they keep their own colours.
    /// </summary>
    public void SetVertexColorForBiome(Biome biome)
    {
        _vertexColor = biome == Biome.Inside ? InsideColor : Color.white;
    }
}
