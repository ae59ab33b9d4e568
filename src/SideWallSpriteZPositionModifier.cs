using UnityEngine;

/// <summary>
/// This is meant to be attached to the sprites in the sidewalls. We track their 'y' value and multiply it by a scale factor which all the other objects in the game share.
/// This will always ensure that the sprites are properly sorted together.
/// </summary>
public class SideWallSpriteZPositionModifier : MonoBehaviour
{
    [SerializeField]
    private Transform _zAnchor;

    void Start()
    {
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
        Vector3 CalculatingPosition;
        if (this._zAnchor == null)
        {
            CalculatingPosition = this.transform.position;
        }
        else
        {
            CalculatingPosition = this._zAnchor.position;
        }
        // Example: y 1000 gives 5 - 300 = -295.
        transform.SetPosZ(CalculatingPosition.y * VerticalZPositionModifier.FACTOR - 300f); // -300 just makes it so that it isn't lined up exactly to the camera since everything is counting upwards.
    }
}
