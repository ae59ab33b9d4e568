using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The body both worms share. Each frame the worm decides (WormBehaviorUpdate), its head moves
/// along CalculateTravelVector at _speed, and its body is recorded behind the head as segments,
/// trimmed to the desired length. Its wares ride along the body.
/// </summary>
public abstract class WormBase : Creature
{
    private const float FLASH_TIME = 0.1f;

    [SerializeField]
    protected Transform _dummyTransform;
    [SerializeField]
    protected float _speed = 100f;
    [SerializeField]
    protected float _maxAngleChange = 1f;
    [SerializeField]
    protected float _maxLength = 250f;
    [SerializeField]
    protected float _width = 30f;
    [SerializeField]
    private bool _bodyIsVulnerable;
    [SerializeField]
    private Color _flashColor = Color.red;

    /// <summary>
    /// From the tail (first) to the head (last).
    /// </summary>
    protected List<WormBodySegment> bodySegments = new List<WormBodySegment>();
    protected WormBodySegment headSegment;
    protected List<WormCollider> colliders = new List<WormCollider>();
    private readonly List<WormWare> _wares = new List<WormWare>();

    private float _currentDesiredLength;
    /// <summary>
    /// The length the body is trimmed to, at most _maxLength.
    /// </summary>
    protected float CurrentDesiredLength
    {
        get { return _currentDesiredLength; }
        set { _currentDesiredLength = Mathf.Min(value, _maxLength); }
    }

    private Vector3 _previousTravelVector = Vector3.down;
    protected Vector3 PreviousTravelVector { get { return _previousTravelVector; } }

    /// <summary>
    /// The walls that block a worm's sight and way.
    /// </summary>
    protected int LineOfSightLayer { get { return 1 << LayerMask.NameToLayer("Wall"); } }

    protected virtual void Awake()
    {
        headSegment = new WormBodySegment(_dummyTransform.position, _previousTravelVector, 0f);
        GenerateMaxNecessaryCollision(_bodyIsVulnerable);
    }

    private void Update()
    {
        WormBehaviorUpdate();
        Vector3 travel = CalculateTravelVector();
        _previousTravelVector = travel;
        Vector3 step = travel * _speed * Time.deltaTime;
        if (step.magnitude > 0f)
        {
            bodySegments.Add(new WormBodySegment(_dummyTransform.position, travel, step.magnitude));
            _dummyTransform.position += step;
        }
        headSegment = new WormBodySegment(_dummyTransform.position, travel, 0f);
        TrimBody();
        UpdateCollision();
    }

    protected abstract void WormBehaviorUpdate();

    protected abstract Vector3 CalculateTravelVector();

    /// <summary>
    /// One kinematic trigger box for each _width of the maximum length, each hurting the ball and
    /// taking hits for this worm as bodyIsVulnerable says.
    /// </summary>
    protected virtual void GenerateMaxNecessaryCollision(bool bodyIsVulnerable)
    {
        int numColliders = Mathf.CeilToInt(_maxLength / _width);
        for (int i = 0; i < numColliders; i++)
        {
            GameObject body = new GameObject("WormBodyCollision");
            body.AddComponent<Rigidbody2D>().isKinematic = true;
            body.AddComponent<BoxCollider2D>().isTrigger = true;
            body.transform.SetParent(transform);
            CreatureCollider creature = body.AddComponent<CreatureCollider>();
            creature._creature = this;
            creature._damagesPlayer = true;
            creature._isCreatureVulnerability = bodyIsVulnerable;
            colliders.Add(body.AddComponent<WormCollider>());
        }
    }

    /// <summary>
    /// Splits the body into even shares, about _width long each, one box on each share, and
    /// switches off the boxes the current length doesn't need.
    /// </summary>
    protected virtual void UpdateCollision()
    {
        float length = BodyLength();
        int needed = Mathf.Min(colliders.Count, Mathf.CeilToInt(length / _width));
        for (int i = 0; i < colliders.Count; i++)
        {
            BoxCollider2D box = (BoxCollider2D)colliders[i].ColliderObj;
            box.enabled = i < needed;
            if (!box.enabled)
            {
                continue;
            }
            Vector3 position;
            float rotation;
            GetPercentageBodyInfo((i + 0.5f) / needed, out position, out rotation);
            box.transform.position = position;
            box.transform.rotation = Quaternion.Euler(0f, 0f, rotation);
            box.size = new Vector2(length / needed, _width);
        }
    }

    /// <summary>
    /// Cuts the tail until the body is no longer than the desired length.
    /// </summary>
    private void TrimBody()
    {
        float excess = BodyLength() - _currentDesiredLength;
        while (excess > 0f && bodySegments.Count > 0)
        {
            WormBodySegment tail = bodySegments[0];
            if (tail.length <= excess)
            {
                excess -= tail.length;
                bodySegments.RemoveAt(0);
            }
            else
            {
                tail.position += tail.direction * excess;
                tail.length -= excess;
                excess = 0f;
            }
        }
    }

    private float BodyLength()
    {
        float length = 0f;
        foreach (WormBodySegment segment in bodySegments)
        {
            length += segment.length;
        }
        return length;
    }

    /// <summary>
    /// Marks a corner where the heading changes from the old direction to the new one.
    /// </summary>
    protected void AddSegmentsSmoothCorner(Vector3 position, Vector3 oldDir, Vector3 newDir)
    {
        bodySegments.Add(new WormBodySegment(position, newDir, 0f));
    }

    /// <summary>
    /// The point a share of the way from the head to the tail, and the body's angle there.
    /// </summary>
    public void GetPercentageBodyInfo(float percentage, out Vector3 position, out float rotation)
    {
        float distance = percentage * BodyLength();
        position = headSegment.position;
        Vector3 direction = headSegment.direction;
        for (int i = bodySegments.Count - 1; i >= 0; i--)
        {
            WormBodySegment segment = bodySegments[i];
            if (segment.length <= 0f)
            {
                continue;
            }
            direction = segment.direction;
            float along = Mathf.Min(distance, segment.length);
            position = segment.position + segment.direction * (segment.length - along);
            distance -= along;
            if (distance <= 0f)
            {
                break;
            }
        }
        rotation = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
    }

    public void RegisterWormWare(WormWare ware)
    {
        _wares.Add(ware);
    }

    /// <summary>
    /// A hurt worm flashes, and its wares with it.
    /// </summary>
    protected override void OnDamaged()
    {
        StartCoroutine(FlashRoutine());
    }

    private IEnumerator FlashRoutine()
    {
        foreach (WormWare ware in _wares)
        {
            ware.SetSpriteColor(_flashColor);
        }
        yield return new WaitForSeconds(FLASH_TIME);
        foreach (WormWare ware in _wares)
        {
            ware.SetSpriteColor(Color.white);
        }
    }
}
