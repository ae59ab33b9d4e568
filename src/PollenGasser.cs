/*
 * When a Ball on the bar enters its trigger outside cooldown, it shakes the camera and spawns a
 * child pollen field. That field grows to _pollenScale over _pollenGrowTime and is destroyed after
 * _pollenLifeTime. The gasser then punches its own scale and fades its sprite back in.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class PollenGasser : RoomObject {
    [SerializeField]
    private float _cooldownTime;

    [SerializeField]
    private float _pollenScale;

    [SerializeField]
    private float _pollenGrowTime;

    [SerializeField]
    private float _pollenLifeTime;

    tk2dSprite _sprite;

    bool _onCooldown = false;

    private void Awake() {
        _sprite = GetComponent<tk2dSprite>();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        Ball ball = other.GetComponent<Ball>();
        if (ball != null && ball.IsOnBar && !_onCooldown) {
            // Cosmetic
            ProCamera2DShake.Instance.ShakeUsingPreset("Damage");

            // Spawn pollen field
            GameObject instantiatedPollen = GameObject.Instantiate(PrefabManager.instance._pollenGasField);
            // As a child, the field is placed at the gasser's center by the zero local position
            // below.
            instantiatedPollen.transform.parent = this.transform;
            instantiatedPollen.transform.localPosition = Vector2.zero;

            instantiatedPollen.transform.DOScale(_pollenScale, _pollenGrowTime);

            Destroy(instantiatedPollen, _pollenLifeTime);

            // Punch
            transform.DOPunchScale(new Vector3(0.2f, 0.2f, 1), 0.2f, 10, 1);

            Color color = _sprite.color;
            color.a = 0.2f;
            _sprite.color = color;
            // The sprite drops to 20% alpha and fades back to opaque; the fade's OnComplete clears
            // the cooldown, so the gasser is usable again exactly when fully opaque.
            _sprite.DOFade(1f, _cooldownTime).OnComplete(EndCooldown);

            _onCooldown = true;
        }
    }

    private void EndCooldown() {
        _onCooldown = false;
    }
}
