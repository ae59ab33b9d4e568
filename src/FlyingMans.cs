/*
 * Moves a randomly generated flying man toward a target point. The target is picked again every
 * three seconds within 600 units of the camera. Update turns gradually by lerping the travel
 * direction toward the target, then moves at _speed scaled by the global delta time.
 */
using UnityEngine;

public class FlyingMans : MonoBehaviour
{
    [SerializeField] private float _lerpSpeed;
    [SerializeField] private float _speed;
    [SerializeField] private float _resetDistance;

    [Header("Randomize Target Vars")]
    [SerializeField] private float _distanceToRandomizeAt;
    [SerializeField] private float _randomRange;

    private Vector2 _targetVector;
    private Vector3 _travelVector;

    private Vector2 _targetOffset;
    private float _yOffset;

    private void Awake()
    {
        Mans man = GetComponent<Mans>();
        // The fixed seed of 0 gives every flying man the same random sequence.
        man.GenerateRandomFlyingMan(new TSRandom(0));
        InvokeRepeating("ChangeOffset", 0f, 3f);
    }



    void Update()
    {
        // Set our travel vector to the normalized travel from us to target lerped
        Vector3 ourTravel = (_targetVector - (Vector2)transform.position).normalized;
       // With _lerpSpeed 2 at 60 fps, the direction moves about 3% of the way toward the target
       // each frame.
       _travelVector = Vector2.Lerp(_travelVector, ourTravel, _lerpSpeed * Time.deltaTime);
        
       transform.position += _travelVector * TimeManager.Instance.GlobalDeltaTime * _speed;
    }

    private void ChangeOffset()
    {
        _targetVector = (Vector2) (Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position + (Vector3) (Random.insideUnitCircle * 600f));
    }
}
