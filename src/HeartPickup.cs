/*
 * A pickup that also exposes a cost and description through IPurchasable. Collecting it adds one
 * heart, plays the heart effect and sound, and destroys both itself and its shadow object.
 */
using UnityEngine;

public class HeartPickup : Pickup, IPurchasable {

    [SerializeField]
    private int _cost;

    [SerializeField]
    private string _description;
    
    [SerializeField]
    private GameObject _shadow;

    private void Start() {

    }

    protected override void PickUp() {
        HeartHUD.Instance.AddHeartsOnVineBump(1);

        SpawnHeartFX(transform.position);

        SFXManager.Instance.PlayHeartPickup();

        Destroy(_shadow.gameObject);
        Destroy(gameObject);
    }

    public int Cost() {
        return _cost;
    }

    public string Description() {
        return _description;
    }

    public static void SpawnHeartFX(Vector3 position) {
        GameObject instantiatedHeartFX = GameObject.Instantiate(PrefabManager.instance._heartPickupFX);
        instantiatedHeartFX.transform.position = position;
        // The effect instance removes itself after 1.5 seconds; the method is static so callers
        // can spawn it at any position.
        Destroy(instantiatedHeartFX, 1.5f);
    }
}
