/*
 * Each physics step moves the object smoothSpeed (0.125 by default) of the way toward target plus
 * offset, then turns it to face the target.
 */
using UnityEngine;

public class playerfollower : MonoBehaviour
{
    public float smoothSpeed = 0.125f;
    public Transform target;
    public Vector3 offset;



    private void FixedUpdate()
    {

        Vector3 desiredPosition = target.position + offset;
        Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
        transform.position = smoothedPosition;
        transform.LookAt(target);
    }
}
