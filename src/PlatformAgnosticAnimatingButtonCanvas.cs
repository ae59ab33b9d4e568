using UnityEngine;

/// <summary>
/// The input button shown beside a speech bubble, drawn for whichever controller is in use.
/// </summary>
public class PlatformAgnosticAnimatingButtonCanvas : MonoBehaviour
{
    public bool _animate;
}
