/*
 * Drives a spinning trap. Each enable starts a loop that adds three full turns about one chosen
 * axis, with a new tween every real second. Start picks the axis and, if movement is set, starts a
 * separate loop that swings the object between its start position and a point basevalue away on Y,
 * Z or X. Trigger contacts with rock-tagged objects destroy the trap; a matching shuriken contact
 * also destroys the other object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class shuriken : MonoBehaviour                                 // this is for shuriken trap
{
    public float time = 2, verticleTime = 2;
    public bool x, y, z;
    private Vector3 axis;
    private float start_val, end_val;
    public bool prefab;
    public float speed;
    public float basevalue;
    public bool movement;
    public bool verticle, verticleZ;
    /// <summary>
    /// Once true, later enables skip the random start delay.
    /// </summary>
    private bool first;
    private void OnEnable()
    {
        // Clones with this name skip the random start delay; set here, as rotate reads it before
        // Start runs.
        if (transform.name.StartsWith("pCylinder13(Clone)"))
            first = true;
        StartCoroutine(rotate());
    }
    private void Start()
    {
        if (x) axis = Vector3.right;
        else if (y) axis = Vector3.up;
        else if (z) axis = Vector3.forward;
        if (movement)
            StartCoroutine(updown());
    }
    IEnumerator rotate()
    {
        // Non-prefab instances wait a random 0 to 4 seconds on the first spin so several traps do
        // not turn in step.
        if (!first && !prefab)
        {
            first = true;
            yield return new WaitForSeconds(Random.Range(0f, 4f));
        }
        // Adds axis times 1080 degrees over time seconds; the next call starts after 1 real second
        // whatever time is, so with the default time of 2 two tweens run at once.
        transform.DORotate((axis * 360 * 3), time, RotateMode.WorldAxisAdd);
        yield return new WaitForSecondsRealtime(1);
        StartCoroutine(rotate());
    }
    /// <summary>
    /// Start and end are captured on the first cycle only, so later cycles return to the same
    /// points and do not drift.
    /// </summary>
    bool firstMove = true;
    IEnumerator updown()
    {
        if (!verticle)
        {
            if (firstMove)
            {
                firstMove = false;
                start_val = transform.position.y;
                end_val = transform.position.y - basevalue;
            }
            // For example, with y at 5 and basevalue 2 the trap moves to 3 in 1 second, holds for
            // verticleTime, and returns to 5. It then waits 2 seconds before repeating.
            transform.DOMoveY(end_val, 1, false);
            yield return new WaitForSecondsRealtime(verticleTime);
            transform.DOMoveY(start_val, 1, false);
            yield return new WaitForSecondsRealtime(2);
            StartCoroutine(updown());
        }
        else if (verticle)
        {
            if (verticleZ)
            {
                if (firstMove)
                {
                    firstMove = false;
                    start_val = transform.position.z;
                    end_val = transform.position.z - basevalue;
                }
                transform.DOMoveZ(end_val, 1, false);
                yield return new WaitForSecondsRealtime(verticleTime);
                transform.DOMoveZ(start_val, 1, false);
                yield return new WaitForSecondsRealtime(verticleTime);
                StartCoroutine(updown());
            }
            else if (!verticleZ)
            {
                if (firstMove)
                {
                    firstMove = false;
                    start_val = transform.position.x;
                    end_val = transform.position.x - basevalue;
                }
                // The X branch tweens to the start point first and then to the end point, the
                // reverse of the Y and Z branches.
                transform.DOMoveX(start_val, 1, false);
                yield return new WaitForSecondsRealtime(verticleTime);
                transform.DOMoveX(end_val, 1, false);
                yield return new WaitForSecondsRealtime(verticleTime);
                StartCoroutine(updown());
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Only objects whose name contains "pasted__pCylinder3" react to "shurikin" tags; both
        // objects are destroyed after 0.1 seconds, after the weight sound.
        if (other.tag.StartsWith("shurikin") && transform.name.Contains("pasted__pCylinder3"))
        {
            audiomanager.ad.weightSound();
            Destroy(transform.gameObject, 0.1f);
            Destroy(other.gameObject, 0.1f);
        }
        else if (other.tag.StartsWith("rock"))
        {
            Destroy(transform.gameObject, 0.1f);
        }
    }
    private void OnDisable()
    {
        StopCoroutine(rotate());
    }
}
