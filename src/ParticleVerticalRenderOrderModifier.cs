using UnityEngine;

/// <summary>
/// This is used to modify the vertical order in which particles render on the screen.
/// </summary>
public class ParticleVerticalRenderOrderModifier : MonoBehaviour
{
    [SerializeField]
    private Transform _nonSelfTransform;

    ParticleSystemRenderer _particleRenderer;

    void Awake()
    {
        _particleRenderer = GetComponent<ParticleSystemRenderer>();
        UpdateRenderOrder();
    }

    void Update()
    {
        UpdateRenderOrder();
    }

    public void UpdateRenderOrder()
    {
        //the screen y is negated so that lower objects render in front;
        if (_particleRenderer != null)
        {
            Transform toUseTrans;
            // The anchor lets the draw order follow another transform instead of this one.
            if (_nonSelfTransform != null)
                toUseTrans = _nonSelfTransform;
            else
                toUseTrans = transform;

            // The cast truncates before negation. Screen y 123.7 gives 123 and then order -123, so
            // higher particles draw behind lower ones.
            _particleRenderer.sortingOrder = (int)CameraManager.main.WorldToScreenPoint(toUseTrans.position).y * (-1);
        }
    }
}
