/*
 * A trigger that reacts when an object whose tag starts with "player" enters. After a delay it
 * tweens the main camera to a fixed position, can also turn its yaw, and can later send it back.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class cameraPosition : MonoBehaviour
{
    public Vector3 newPosition;
    public Vector3 oldpos;
    public float time;
    public float returnTime;
    public float delay;
    public bool rotateCamera;
    public float angle;
    public bool reset;
    public bool useDragon;
    public bool oneTime;
    public GameObject dragon;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.StartsWith("player"))
        {
            if (useDragon)
            {
                dragon.SetActive(true);
                // Disabling the collider stops later entries from firing this trigger again.
                transform.GetComponent<BoxCollider>().enabled = false;
            }
            if (oneTime)
                transform.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(moveCamera());
        }
   
        
    }
    IEnumerator moveCamera()
    {
        yield return new WaitForSecondsRealtime(delay);
        oldpos = Camera.main.transform.position;
        Camera.main.transform.DOMove(newPosition, time);
        if (rotateCamera)
        {
            // Only the y angle changes; the current x and z Euler angles are kept.
            Camera.main.transform.DOLocalRotate(new Vector3(Camera.main.transform.eulerAngles.x, angle, Camera.main.transform.eulerAngles.z), time);
        }
        if (reset)
        {
            // returnTime counts from the start of the outward tween, so a value below time starts
            // the return before the camera arrives.
            yield return new WaitForSeconds(returnTime);
            Camera.main.transform.DOMove(oldpos, time);
        }
    }
}
