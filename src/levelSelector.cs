/*
 * Turns a level-select wheel in 36-degree steps from swipes or the R and L keys, spinning the
 * surrounding gears with DOTween and playing gear sounds. Every turn passes the same guards
 * (canrotate, levelselected, turnFinished) and then runs rotatewithdelay. That coroutine locks
 * input, animates, and after a delay unlocks it, restarts the gate particles and rescans the A*
 * pathfinding graph. Rotation stays locked until unlockRotation runs 2 seconds after Start.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class levelSelector : MonoBehaviour
{
    public GameObject[] gears;
    public ParticleSystem gate;
    /// <summary>
    /// True only while no rotatewithdelay coroutine is running; it is cleared before each one
    /// starts, so repeated input during the same turn is rejected.
    /// </summary>
    bool turnFinished = true;
    public bool canrotate;
    public bool levelselected;
    public GameObject panel1;
    public GameObject panel2;
    public GameObject panel3;

    /// <summary>
    /// OnSwipe is a static event, so the handler is removed here to keep it from running while this
    /// object is disabled, and added again in OnEnable.
    /// </summary>
    void OnDisable()
    {
        SwipeDetector.OnSwipe -= rotate;
    }
    void OnEnable()
    {
        SwipeDetector.OnSwipe += rotate;
    }
    void Awake()
    {
        gate.Stop(true);
    }
    public void rotate(SwipeData data) {
        // Swipes are ignored while any of the three panels is shown; the keyboard path in Update
        // has no such check.
        if (!panel1.activeInHierarchy&& !panel2.activeInHierarchy && !panel3.activeInHierarchy)
        {
            if (data.Direction == SwipeDirection.Right && canrotate && !levelselected && turnFinished)
            {
                turnFinished = false;
                StartCoroutine(rotatewithdelay("right"));
            }
            if (data.Direction == SwipeDirection.Left && canrotate && !levelselected && turnFinished)
            {
                turnFinished = false;
                StartCoroutine(rotatewithdelay("left"));
            }
        }
    }
    IEnumerator unlockRotation()
    {
        yield return new WaitForSeconds(2f);
        gate.Play(true);
        canrotate = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(unlockRotation());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.R) && canrotate && !levelselected && turnFinished)
        {   
            turnFinished = false;
            StartCoroutine(rotatewithdelay("right"));
        }
        if (Input.GetKeyUp(KeyCode.L) && canrotate && !levelselected && turnFinished)
        {
            turnFinished = false;
            StartCoroutine(rotatewithdelay("left"));
        }
    }
    IEnumerator rotatewithdelay(string direction) {
        audiomanager.ad.gearSound(transform.position);
        gate.Stop();
        if (direction == "right")
        {
            for(int i = 0; i < gears.Length; i++)
            {
                // Gears alternate direction by index parity: on a right turn index 0 adds +72
                // degrees and index 1 adds -72, and LocalAxisAdd adds to the current angle instead
                // of setting it.
                if (i % 2 == 0)
                {
                    gears[i].transform.DOLocalRotate(new Vector3(0,72,0), 1.5f, RotateMode.LocalAxisAdd);
                    audiomanager.ad.gearSound(gears[i].transform.position);
                }
                else { 
                    gears[i].transform.DOLocalRotate(new Vector3(0, -72, 0), 1.5f, RotateMode.LocalAxisAdd);
                    audiomanager.ad.gearSound(gears[i].transform.position);
                }
            }
            yield return new WaitForSeconds(0.2f);
            // The wheel itself turns 36 degrees, so ten turns in one direction make a full circle.
            transform.DOLocalRotate(new Vector3(0, 36, 0), 0.8f, RotateMode.LocalAxisAdd);
            canrotate = false;
        }
        if (direction == "left")
        {
            for (int i = 0; i < gears.Length; i++)
            {
                if (i % 2 == 0)
                {
                    gears[i].transform.DOLocalRotate(new Vector3(0, -72, 0), 1.5f, RotateMode.LocalAxisAdd);
                    audiomanager.ad.gearSound(gears[i].transform.position);
                }
                else
                {
                    gears[i].transform.DOLocalRotate(new Vector3(0, 72, 0), 1.5f, RotateMode.LocalAxisAdd);
                    audiomanager.ad.gearSound(gears[i].transform.position);
                }
            }
            yield return new WaitForSeconds(0.2f);
            transform.DOLocalRotate(new Vector3(0, -36, 0), 0.8f, RotateMode.LocalAxisAdd);
            canrotate = false;
        }
        // Input is accepted again 1.2 seconds (0.2 plus 1) after the turn starts.
        yield return new WaitForSeconds(1f);
        gate.Play(true);
        canrotate = true;
        turnFinished = true;
        // The A* graph is rescanned after the wheel has turned, so pathfinding uses the new
        // layout.
        AstarPath.active.Scan();
    }

}
