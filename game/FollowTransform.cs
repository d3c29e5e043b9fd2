/*
 * Each frame copies the target's world position onto this object, and its forward direction too
 * when faceForward is set.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour 
{
    public Transform targetTransform;
    public bool         faceForward;

    Transform   thisTransform;

    void Start () 
    {
        thisTransform       = transform;
    }
    void Update () 
    {
        thisTransform.position      = targetTransform.position;
        if( faceForward )
        {
            thisTransform.forward       = targetTransform.forward;
        }
    }
}
