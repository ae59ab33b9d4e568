using UnityEngine;

/// <summary>
/// A speaker in the world: its speech bubbles appear at its speech origin, raised by the offset.
/// </summary>
public class DialoguePrompt : MonoBehaviour
{
    public Transform _speechOrigin;
    public Vector3 _positionOffset;
    public bool _forceRightSideBubble;
}
