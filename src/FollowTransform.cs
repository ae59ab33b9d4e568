/*
 * Copies an assigned transform's world position every frame and does nothing while none is
 * assigned.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

    public Transform _followTransform;

    void Update () {
        if ( _followTransform != null ) {
            transform.position = _followTransform.position;
        }
    }
}
