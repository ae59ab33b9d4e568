using UnityEngine;

/// <summary>
/// What a vine guard's room inside the mountain holds.
/// </summary>
public class VineguardRoomContents : MonoBehaviour
{
}
