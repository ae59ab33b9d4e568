using UnityEngine;

/// <summary>
/// A mineral lying in the world, worth something to the player who picks it up.
/// </summary>
public class Mineral : MonoBehaviour
{
}
