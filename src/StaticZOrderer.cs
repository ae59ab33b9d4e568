using System;
using UnityEngine;

[Serializable]
public class ZObj
{
    public ZLayer _layer;
    public float _zValue;

    public ZObj()
    {

    }
}

/// <summary>
/// Executes in edit mode in order for the z-orderer to be more simple to manage. These 'z-rank' manager will hopefully lessen the likely hood
/// of z-fighting occuring at any point.
/// Do not use this for dynamic objects.
/// </summary>

[ExecuteInEditMode()]
public class StaticZOrderer : MonoBehaviour
{
    [SerializeField]
    private ZLayer _layer;

    void OnEnable()
    {
        UpdateZ();
    }

    void OnValidate()
    {
        // OnValidate fires on inspector edits even when the component is disabled, and a disabled
        // orderer must not move the object.
        if (enabled)
        {
            UpdateZ();
        }
    }

    public void ForceUpdateZ()
    {
        UpdateZ();
    }

    private void UpdateZ()
    {
        // Without the manager nothing changes, so ForceUpdateZ exists to reapply once it is
        // available.
        if (StaticZManager.Instance != null)
        {
            float zValue = StaticZManager.Instance.ZForLayer(_layer);
            // Infinity means the layer has no z, so the current z is kept.
            if (zValue != Mathf.Infinity)
            {
                transform.SetPosZ(zValue);
            }
        }
    }
}
