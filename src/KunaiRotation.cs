/*
 * Spins the object every frame at xSpeed, ySpeed and zSpeed degrees per second about its local
 * axes.
 */
using UnityEngine;

public class KunaiRotation : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    public float zSpeed;
    void Start()
    {
        
    }


    void Update()
    {
        transform.Rotate(new Vector3(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime));
    }
}
