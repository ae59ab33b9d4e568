/// <summary>
/// A hole in the mountain: a room object whose radius is the hole's.
/// </summary>
public class Hole : RoomObject
{
}
