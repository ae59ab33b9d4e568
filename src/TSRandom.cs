/// <summary>
/// A seeded random number generator, so the same seed gives the same world.
/// </summary>
public class TSRandom
{
    private readonly System.Random _random;

    public TSRandom(int seed)
    {
        _random = new System.Random(seed);
    }

    /// <summary>
    /// From 0 up to, but not including, 1.
    /// </summary>
    public float Value
    {
        get { return (float)_random.NextDouble(); }
    }

    /// <summary>
    /// The maximum is excluded, as with Unity's int Random.Range.
    /// </summary>
    public int RandomRangeInt(int min, int max)
    {
        return max <= min ? min : _random.Next(min, max);
    }

    public float RandomRangeFloat(float min, float max)
    {
        return min + Value * (max - min);
    }
}
