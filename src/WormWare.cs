using UnityEngine;

/// <summary>
/// This WormWare allows us to create new sprites on the worm that inherit the same rotation.
/// </summary>
public class WormWare : MonoBehaviour
{
    /// <summary>
    /// This is how far from the beginning of the worm this wormware will be located. 0 means at the beginning of the worm, 1 means at the end.
    /// </summary>
    [Range(0, 1)]
    [SerializeField]
    private float _positionPercentage;

    [SerializeField]
    private WormBase worm;

    private tk2dSprite _sprite;

    [SerializeField]
    private bool _ignoreFlash;

    [SerializeField]
    private float zOffset = -0.1f;

    void Awake()
    {
        _sprite = GetComponent<tk2dSprite>();

        // worm is used here without a null check, so it must be assigned before Awake.
        worm.RegisterWormWare(this);
    }

    void LateUpdate()
    {
        if (worm != null)
        {
            // z follows the worm plus zOffset. The body info only supplies x, y and rotation, so
            // its z is overwritten below.
            transform.SetPosZ(worm.transform.position.z + zOffset);
            //Get position percentage of body
            Vector3 newPosition;
            float rotation;
            worm.GetPercentageBodyInfo(_positionPercentage, out newPosition, out rotation);
            newPosition.z = transform.position.z;

            transform.position = newPosition;
            transform.SetEulerAngleZ(rotation);
        }
    }

    public void SetSpriteColor(Color col)
    {
        // Sprites with _ignoreFlash keep their colour when the worm flashes.
        if (!_ignoreFlash && _sprite != null)
        {
            _sprite.color = col;
        }
    }
}
