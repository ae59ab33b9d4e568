/// <summary>
/// A creature that flies round and round its post, like the training zone's flying dummy.
/// </summary>
public class CircularPacer : Creature
{
}
