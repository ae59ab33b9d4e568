using UnityEngine;

/// <summary>
/// A shield that blocks projectiles, one charge a block.
/// </summary>
public class Shield : MonoBehaviour
{
    [SerializeField]
    private int _charges = 3;
    public int Charges { get { return _charges; } }

    /// <summary>
    /// Spends a charge; the last one spent takes the shield away when asked to.
    /// </summary>
    public void LoseShieldCharge(bool destroyWhenEmpty)
    {
        _charges--;
        if (_charges <= 0 && destroyWhenEmpty)
        {
            Destroy(gameObject);
        }
    }
}
