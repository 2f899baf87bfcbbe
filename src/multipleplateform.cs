/*
 * Raises several platforms in a timed sequence when a player-tagged collider enters the trigger.
 * Entry starts one coroutine per element of eObject. Each coroutine waits its own delay, then
 * tweens that object to its height over 2 seconds and can also turn it about Y. A second coroutine
 * for the same index then plays the platform sound at that object and rescans the A* graph. The
 * trigger collider is switched off after the first player entry, so the sequence runs only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class multipleplateform : MonoBehaviour
{
    public bool animation;
    public Animator anim;
    /// <summary>
    /// eObject, height and timeintervel are read with the same index i, so height and timeintervel
    /// need at least as many entries as eObject.
    /// </summary>
    public GameObject[] eObject;
    public float angle;
    public float[] height;
    public float[] timeintervel;
    private bool first;
    public bool rotate;
    public bool useHand;
    /// <summary>
    /// With useHand set, waits 0.8 seconds so the player's button press can play before the same
    /// start steps as the direct branch.
    /// </summary>
    IEnumerator delayanim()
    {
        yield return new WaitForSeconds(0.8f);
        if (animation)
        {
            audiomanager.ad.buttonSound();
            anim.enabled = true;
        }
        for (int c = 0; c < eObject.Length; c++)
            StartCoroutine(liftobject(c));
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag.StartsWith("player"))
        {
            if (useHand)
            {
                other.GetComponent<PlayerController>().pressButton();
                StartCoroutine(delayanim());
            }
            else
            {
                if (animation)
                {
                    audiomanager.ad.buttonSound();
                    anim.enabled = true;
                }
                for (int c = 0; c < eObject.Length; c++)
                    StartCoroutine(liftobject(c));
            }
            // Runs on both branches, so the delayed branch is already locked out while its
            // 0.8-second wait is still pending.
            transform.GetComponent<BoxCollider>().enabled = false;
        }
    }
    IEnumerator liftobject(int i)
    {
        yield return new WaitForSecondsRealtime(timeintervel[i]);
        eObject[i].transform.DOLocalMoveY(height[i], 2, false);
        // Only the Y euler angle is replaced by angle; the current X and Z are kept and tweened
        // over the same 2 seconds as the height move.
        if (rotate)
            eObject[i].transform.DORotate(new Vector3(eObject[i].transform.eulerAngles.x, angle, eObject[i].transform.eulerAngles.z), 2, RotateMode.Fast);
        // Each scan gets its own index, so with staggered delays the sound still plays at its own
        // object.
        StartCoroutine(scan(i));

    }
    /// <summary>
    /// The 0.5 scaled seconds and 0.4 real seconds put the sound about 0.9 seconds into the
    /// 2-second move. The extra 1.2 seconds delays the scan to about 2.1 seconds, after the tween
    /// has finished.
    /// </summary>
    IEnumerator scan(int i)
    {
        yield return new WaitForSeconds(.5f);
        yield return new WaitForSecondsRealtime(.4f);
        audiomanager.ad.platformSound(eObject[i].transform.position);
        yield return new WaitForSecondsRealtime(1.2f);
        AstarPath.active.Scan();

    }

}
