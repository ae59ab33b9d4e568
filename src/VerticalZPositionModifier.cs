using UnityEngine;

/// <summary>
/// This is meant to be attached to the sprites in the sidewalls. We track their 'y' value and multiply it by a scale factor which all the other objects in the game share.
/// This will always ensure that the sprites are properly sorted together.
/// </summary>
public class VerticalZPositionModifier : MonoBehaviour
{
    public const float FACTOR = 0.005f;

    [SerializeField]
    private Transform _anchorTransform;

    private bool _visible;

    void Start()
    {
        // Start and OnEnable both run on first activation. Recomputing twice is harmless.
        UpdateZPosition();
    }

    void OnEnable()
    {
        UpdateZPosition();
    }

    /// <summary>
    /// Somehow the Start and OnEnable functions of the children get called before their parent. Yes, this isdumb, but its the only way to deal with this. Its the only way.
    /// </summary>
    public void ForceUpdateZPosition()
    {
        UpdateZPosition();
    }

    private void UpdateZPosition()
    {
        Transform transformWithPosition;
        if (_anchorTransform != null)
            transformWithPosition = _anchorTransform;
        else
            transformWithPosition = this.transform;

        // Only z changes. Example: y 200 gives z 1.0, so higher objects get larger z. The anchor
        // lets the sort use another transform's y.
        transform.SetPosZ(transformWithPosition.position.y * FACTOR);
    }
}
