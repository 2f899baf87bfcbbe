/*
 * Runs one of several level events when a player or weight enters the trigger. The player path
 * checks canPlay first. It can then run the button animation, either at once or after a hand-press
 * delay with the player stopped and resumed. That animation moves or rotates eObject. The path can
 * also slow a propeller, run a screen fade that swaps level objects, or swap the active player
 * object. A weight entry rotates, activates or raises eObject instead. Every move or rotation is
 * followed by scan, which plays one platform sound and rebuilds the A* graph once per component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Plugins.Options;
public class objectEnabling : MonoBehaviour
{
    public bool useHand;
    /// <summary>
    /// When set, obj is enabled on each accepted player entry, before any animation runs.
    /// </summary>
    public bool use;                                    // boolean to use black object
    public BoxCollider obj;                             // for open the door
    public bool animation;
    public Animator anim;
    public GameObject eObject;
    public float height;
    public float time = 1;                              // default time taken to rotate
    /// <summary>
    /// Set by the first scan, so any later scan call does nothing: one sound and one graph rebuild
    /// per component.
    /// </summary>
    private bool first;                                 // this bool will ensure that this will run only one at a time for platform 
    public bool rotate;                                 // if roation is to be done on the obj
    /// <summary>
    /// Only one axis is used, checked in the order x, y, z; the others are ignored even when set.
    /// </summary>
    public bool x;                                      // to rotate in the x axis
    public bool y;                                      // to rotate in y axis
    public bool z;                                      // to rotate in z axis
    public float angle;                                 // angle to rotate the object around that axis    
    public bool slow;                                   // for killing props to be slow
    public bool fading;         
    public GameObject current;
    public GameObject next;
    public bool teleport;
    public GameObject oldplayer;
    public GameObject newplayer;
    /// <summary>
    /// Cached on entry so resumePlayer, which runs later, can reach the same controller.
    /// </summary>
    private PlayerController player;
    /// <summary>
    /// Delayed copy of the non-hand branch: waits 0.6 seconds for the press animation, then plays
    /// the animator and sound. It then moves or rotates eObject the same way.
    /// </summary>
    IEnumerator delayanim()
    {
        yield return new WaitForSeconds(.6f);
        anim.enabled = true;                           // plays the animation
        audiomanager.ad.buttonSound(transform.position);
        // Objects named with the "plateform" prefix are raised only when rotate is off; rotation
        // takes the next block instead.
        if (eObject != null && eObject.name.StartsWith("plateform") && !rotate)
        {
            eObject.transform.DOLocalMoveY(height, time, false);
            // With RotateMode.WorldAxisAdd the vector is added to the current rotation rather than
            // used as a target, giving an extra turn about Y during the lift.
            if (eObject.name.EndsWith("rotating"))
                eObject.transform.DORotate(new Vector3(eObject.transform.eulerAngles.x, 360, eObject.transform.eulerAngles.z), time, RotateMode.WorldAxisAdd);
            StartCoroutine(scan(time));

            transform.GetComponent<BoxCollider>().enabled = false;
        }
        // Rotation always lasts 2 seconds whatever time holds, so scan is passed 2 to match.
        if (rotate)
        {
            if (x) eObject.transform.DOLocalRotate(new Vector3(angle, eObject.transform.eulerAngles.y, eObject.transform.eulerAngles.z), 2, RotateMode.Fast);
            else if (y) eObject.transform.DOLocalRotate(new Vector3(eObject.transform.eulerAngles.x, angle, eObject.transform.eulerAngles.z), 2, RotateMode.Fast);
            else if (z) eObject.transform.DOLocalRotate(new Vector3(eObject.transform.eulerAngles.x, eObject.transform.eulerAngles.y, angle), 2);
            StartCoroutine(scan(2));
        }
    }
    /// <summary>
    /// Resumes 2.3 seconds after entry regardless of time: 0.6 seconds of delay plus a 2-second
    /// rotation, with a small margin.
    /// </summary>
    IEnumerator resumePlayer()
    {
        yield return new WaitForSeconds(2.3f);
        player.ResumeRun();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag.StartsWith("player"))
        {
            player = other.transform.GetComponent<PlayerController>();
            // Players that cannot play are ignored entirely: no collider change, sound or event.
            if (player.canPlay)
            {
                if (use) obj.enabled = true;                        // reneable if the door is open    
                if (animation)
                {
                    if (useHand)
                    {
                        player.pressButton();
                        StartCoroutine(delayanim());
                        StartCoroutine(resumePlayer());
                        // stopRun is called after the coroutines are started; they only act after
                        // their waits, so the player is already stopped when the animation begins.
                        player.stopRun();
                    }
                    else
                    {
                        anim.enabled = true;                           // plays the animation
                        audiomanager.ad.buttonSound(transform.position);
                        if (eObject != null && eObject.name.StartsWith("plateform") && !rotate)
                        {
                            eObject.transform.DOLocalMoveY(height, time, false);
                            if (eObject.name.EndsWith("rotating"))
                                eObject.transform.DORotate(new Vector3(eObject.transform.eulerAngles.x, 360, eObject.transform.eulerAngles.z), time, RotateMode.WorldAxisAdd);
                            StartCoroutine(scan(time));

                            transform.GetComponent<BoxCollider>().enabled = false;
                        }
                        if (rotate)
                        {
                            if (x) eObject.transform.DOLocalRotate(new Vector3(angle, eObject.transform.eulerAngles.y, eObject.transform.eulerAngles.z), 2, RotateMode.Fast);
                            else if (y) eObject.transform.DOLocalRotate(new Vector3(eObject.transform.eulerAngles.x, angle, eObject.transform.eulerAngles.z), 2, RotateMode.Fast);
                            else if (z) eObject.transform.DOLocalRotate(new Vector3(eObject.transform.eulerAngles.x, eObject.transform.eulerAngles.y, angle), 2);
                            StartCoroutine(scan(2));
                        }
                    }
                }
                // Disabled for every accepted player entry, so the trigger fires once for the
                // player even when no platform branch ran.
                transform.GetComponent<BoxCollider>().enabled = false;
                // Needs a killingprops component on eObject whenever slow is set.
                if (slow) eObject.GetComponent<killingprops>().fast = false;                // slow down propeller speed while throwing bull
                if (fading)
                {
                    // The "tut" key is written only while it still holds 0; it persists in
                    // PlayerPrefs for later sessions.
                    if (PlayerPrefs.GetInt("tut", 0) == 0)
                        PlayerPrefs.SetInt("tut", 1);
                    StartCoroutine(levelFading());
                }
                if (teleport)
                {
                    // The old player object is hidden before the new one is shown, so the two are
                    // never active together.
                    oldplayer.SetActive(false);
                    audiomanager.ad.teleportSound();
                    newplayer.SetActive(true);
                }
            }
        }
        else if (other.transform.tag.StartsWith("weight"))
        {
            audiomanager.ad.weightSound();
            // When rotate is off, eObject is simply activated, and the same entry can still raise
            // it below if it is a platform.
            if (rotate)
            {
                if (x) eObject.transform.DOLocalRotate(new Vector3(angle, eObject.transform.eulerAngles.y, eObject.transform.eulerAngles.z), 2, RotateMode.Fast);
                else if (y) eObject.transform.DOLocalRotate(new Vector3(eObject.transform.eulerAngles.x, angle, eObject.transform.eulerAngles.z), 2, RotateMode.Fast);
                else if (z) eObject.transform.DOLocalRotate(new Vector3(eObject.transform.eulerAngles.x, eObject.transform.eulerAngles.y, angle), 2);
                StartCoroutine(scan(2));
            }
            else
                eObject.SetActive(true);                /// enable if the position is at complete   
            // Platform raise for weights lasts 1 second; scan(1.1f) waits 0.1 seconds, plays the
            // sound, then rebuilds the graph at 1.1 seconds.
            if (eObject.name.StartsWith("plateform"))
            {
                eObject.transform.DOLocalMoveY(height, 1, false);
                StartCoroutine(scan(1.1f));
                transform.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Real-time fade sequence: at 0.4 seconds the Image on eObject fades in over 1 second. At 3.4
    /// seconds next is activated and the fade-out begins. At 5.4 seconds current is deactivated, so
    /// the swap happens while the screen is covered.
    /// </summary>
    IEnumerator levelFading()
    {
        yield return new WaitForSecondsRealtime(0.4f);
        audiomanager.ad.teleportSound();
        eObject.transform.GetComponent<Image>().DOFade(1, 1);
        yield return new WaitForSecondsRealtime(2);
        yield return new WaitForSecondsRealtime(1);
        next.SetActive(true);
        eObject.transform.GetComponent<Image>().DOFade(0, 1);
        yield return new WaitForSecondsRealtime(2);
        current.SetActive(false);
    }
    /// <summary>
    /// Waits time minus 1 seconds before the sound and 1 second more before the scan. The scan
    /// therefore lands time seconds after the move starts; for example, time 2 gives the sound at 1
    /// second and the scan at 2 seconds.
    /// </summary>
    IEnumerator scan(float time=1.1f)
    {
        if (!first)
        {
            yield return new WaitForSeconds(time-1);
            audiomanager.ad.platformSound();
            first = true;
            yield return new WaitForSecondsRealtime(1);
            AstarPath.active.Scan();
        }
    }
}
