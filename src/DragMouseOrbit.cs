/*
 * Holds only inspector settings: a target, a distance with its limits, x/y speeds, y limits and a
 * smoothing time.
 */
using UnityEngine;


public class DragMouseOrbit : MonoBehaviour
{
    public Transform target;
    
    public float distance;
    public float xSpeed;
    public float ySpeed;
    

    public float yMinLimit;
    public float yMaxLimit;
    public float distanceMin;
    public float distanceMax;
   
    public float smoothTime;
}
