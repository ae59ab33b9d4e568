/*
 * Handlers for animation events that destroy this object, invoke a settable callback or play one
 * of three blink sounds.
 */
using System;
using UnityEngine;

public class GenericAnimationEvents : MonoBehaviour
{
    /// <summary>
    /// Starts as an empty action, so invoking it needs no null check.
    /// </summary>
    public Action OnGenericFunctionCalled = () => { };

    public void SelfDestruct()
    {
        Destroy( gameObject );
    }

    private void GenericFunction()
    {
        OnGenericFunctionCalled();
    }

    private void Blink1()
    {
        SFXManager.Instance.PlayTSBlink1();
    }

    private void Blink2()
    {
        SFXManager.Instance.PlayTSBlink2();
    }

    private void Blink3()
    {
        SFXManager.Instance.PlayTSBlink3();
    }
}
