using UnityEngine;

/// <summary>
/// A projectile that flies by its data until its lifespan ends. It hits the player, creatures,
/// shield blockers and walls by trigger, and is removed at the end of the frame once it is spent.
/// </summary>
public abstract class ShootingProjectile : MonoBehaviour
{
    [SerializeField]
    protected ProjectileData _data;
    public ProjectileData Data { get { return _data; } set { _data = value; } }

    protected bool _destroyAtEndOfFrame;
    private float _age;

    protected virtual void Update()
    {
        transform.position += (Vector3)(_data._travelDir.normalized * _data._speed * Time.deltaTime);
        _age += Time.deltaTime;
        if (_age >= _data._lifespan)
        {
            _destroyAtEndOfFrame = true;
        }
    }

    private void LateUpdate()
    {
        if (_destroyAtEndOfFrame)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (_destroyAtEndOfFrame)
        {
            return;
        }
        Shield shield = other.GetComponent<Shield>();
        CreatureCollider creatureCollider = other.GetComponent<CreatureCollider>();
        if (other.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            OnHitWall();
        }
        else if (shield != null && _data._hitsShieldBlockers)
        {
            OnShieldBlockerHit(shield);
        }
        else if (other.GetComponent<Ball>() != null && _data._hitsPlayer)
        {
            HeartManager.instance.TakeDamage(Mathf.Max(1, _data._damage));
            _destroyAtEndOfFrame = !_data._surviveMultipleTargets;
        }
        else if (creatureCollider != null && _data._hitsCreatures)
        {
            if (creatureCollider._isCreatureVulnerability)
            {
                creatureCollider._creature.TakeDamage(Mathf.Max(1, _data._damage), _data._ownedByPlayer);
            }
            _destroyAtEndOfFrame = OnHitCreature(creatureCollider);
        }
    }

    public virtual void OnShieldBlockerHit(Shield blocker)
    {
        _destroyAtEndOfFrame = true;
    }

    /// <summary>
    /// True when the hit spends the projectile.
    /// </summary>
    public virtual bool OnHitCreature(CreatureCollider creatureCollider)
    {
        return !_data._surviveMultipleTargets;
    }

    public virtual void OnHitWall()
    {
        _destroyAtEndOfFrame = true;
    }
}
