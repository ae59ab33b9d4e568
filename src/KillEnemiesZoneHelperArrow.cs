using UnityEngine;

/// <summary>
/// An arrow by the ball that points the way to a dummy still standing, until the dummy is down.
/// </summary>
public class KillEnemiesZoneHelperArrow : MonoBehaviour
{
    private Transform _attachedDummy;
    public Transform AttachedDummy
    {
        get { return _attachedDummy; }
        set { _attachedDummy = value; }
    }

    private void Update()
    {
        if (_attachedDummy == null)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 from = Ball.instance.transform.position;
        transform.position = from;
        Vector3 toDummy = _attachedDummy.position - from;
        transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(toDummy.y, toDummy.x) * Mathf.Rad2Deg);
    }
}
