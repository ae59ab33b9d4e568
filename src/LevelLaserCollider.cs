/*
 * Keeps a laser's particle root at a fixed local offset every frame. When _stopOnWalls is set, it
 * casts a ray along transform.right against the Wall layer and stretches the laser's X scale to
 * reach the first wall, or _maxDistance if there is none. A trigger entry damages the ball only
 * when _handlesDamage is set and the ball is on the bar.
 */
using UnityEngine;

public class LevelLaserCollider : MonoBehaviour
{
    public float _maxDistance;
    public bool _stopOnWalls;

    public bool _handlesDamage;
    public int _damage;

    [SerializeField] Transform _particleRoot;
    [SerializeField] Vector3 _relativeParticlePosition;

    const float LASER_SCALE_SIZE = 16f;

    private void Update()
    {
        if (_particleRoot != null)
        {
            _particleRoot.localPosition = _relativeParticlePosition;
        }

        if (_stopOnWalls)
        {
            var wallLayer = 1 << LayerMask.NameToLayer("Wall");
            RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, _maxDistance, wallLayer);

            float laserLength = _maxDistance;
            if (hit.collider != null)
            {
                laserLength = hit.distance;
            }

            // Converts length to scale; for example, a wall hit at 80 units gives a local X scale
            // of 5.
            laserLength /= LASER_SCALE_SIZE;

            transform.SetLocalScaleX(laserLength);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (_handlesDamage)
        {
            Ball ball = other.GetComponent<Ball>();
            if (ball != null && ball.IsOnBar)
            {
                HeartManager.instance.TakeDamage(_damage);
            }
        }
    }
}
