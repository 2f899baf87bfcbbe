/*
 * Turns a dragged handle and the platform or gears it drives. Dragging a handle sets the q and w
 * direction flags on itself and on the driven handleToRotate components. In level select, gears
 * whose names start with "l" get the opposite flags. Releasing clears every flag and rescans the
 * A* graph after 0.5 s. Update turns each object about its point and axis at 216 degrees per
 * second, or 40 in level select. With no flag set, it eases toward the nearest 90-degree step, or
 * 36-degree step in level select. In level select the handle first turns to the saved level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Groups a name, a pivot point, a rotation axis and a playerRot flag that defaults to false.
/// </summary>
public struct RotatingObject
{
    public RotatingObject(string name, Vector3 point, Vector3 axis,bool playerRot = false)
    {
        this.name = name;
        this.point = point;
        this.axis = axis;
        this.playerRot = playerRot;
    }
    public string name;
    public Vector3 point;
    public Vector3 axis;
    public bool playerRot;
}
public class handleToRotatey : MonoBehaviour
{

    float rotSpeed = 20;
    bool rotating;
    /// <summary>
    /// canRotate is false while a collider is inside this trigger, which blocks drags and, for
    /// non-handles, Update.
    /// </summary>
    bool canRotate = true;
    public bool levelSelect;
    public bool handle;
    public GameObject plateform;
    public GameObject[] gears;

    /// <summary>
    /// Rotation so far in degrees, kept within 0 to 360, which the snapping in Update is measured
    /// from.
    /// </summary>
    private float m_Angle;
    private float angle;
    public Vector3 point;
    public Vector3 axis;
    public Vector3 axisForPlateform;
    bool playerRot;
    public bool q;
    public bool w;
    private void OnTriggerEnter(Collider other) {
        canRotate = false;
      }
      private void OnTriggerExit(Collider other) {
         canRotate = true;
      }
    private void Awake()
    {
    }

 

    void OnMouseDrag()
    {
        if (!handle)
            return;
        if (canRotate == false)
            return;
        // Mouse X is the horizontal mouse movement this frame: a positive value sets w, a negative
        // one sets q, and zero clears both.
        float v = Input.GetAxis("Mouse X");
        if(v > 0)
        {
            w = true;
            q = false;
            if (handle == true)
            {
                if (levelSelect == true)
                {
                    foreach (GameObject gear in gears)
                    {
                        // Gears whose names start with "l" get the opposite flag to the rest, so
                        // the two groups turn in opposite directions.
                        if (gear.name.StartsWith("l")) {
                            gear.transform.GetComponent<handleToRotate>().q = true;
                            gear.transform.GetComponent<handleToRotate>().w = false;
                        }    
                        else {
                            gear.transform.GetComponent<handleToRotate>().w = true;
                            gear.transform.GetComponent<handleToRotate>().q = false;
                        }
                            
                    }
                }
                else
                {
                    plateform.transform.GetComponent<handleToRotate>().w = true;
                    plateform.transform.GetComponent<handleToRotate>().q = false;
                }

            }
        }

        if (v < 0 && handle == true)
        {
            w = false;
            q = true;
            if (levelSelect == true)
            {
                foreach (GameObject gear in gears)
                {
                    if (gear.name.StartsWith("l")) {
                        gear.transform.GetComponent<handleToRotate>().q = false;
                        gear.transform.GetComponent<handleToRotate>().w = true;
                    }
                    else {
                        gear.transform.GetComponent<handleToRotate>().w = false;
                        gear.transform.GetComponent<handleToRotate>().q = true;
                    }
                }
            }

            else
            {
              plateform.transform.GetComponent<handleToRotate>().q = true;
              plateform.transform.GetComponent<handleToRotate>().w = false;
            }
        }

        // A still mouse during a drag clears every flag, so the objects ease toward their snap
        // angle.
        if(v == 0)
        {
            q = false;
            w = false;
            if (handle == true)
            {
                if (levelSelect == true)
                {
                    foreach (GameObject gear in gears)
                    {
                        if (gear.name.StartsWith("l")) {
                            gear.transform.GetComponent<handleToRotate>().q = false;
                            gear.transform.GetComponent<handleToRotate>().w = false;
                        }
                        else {
                            gear.transform.GetComponent<handleToRotate>().w = false;
                            gear.transform.GetComponent<handleToRotate>().q = false;
                        }
                            
                    }
                }
                else
                {
                  plateform.transform.GetComponent<handleToRotate>().w = false;
                  plateform.transform.GetComponent<handleToRotate>().q = false;
                }
            }
        }

    }


    private void OnMouseUp()
    {
        if (!handle)
            return;
        w = false;
        q = false;
        if (levelSelect == true)
        {
            foreach (GameObject gear in gears)
            {
                gear.transform.GetComponent<handleToRotate>().w = false;
                gear.transform.GetComponent<handleToRotate>().q = false;
            }
        }

       

        else
        {
            plateform.transform.GetComponent<handleToRotate>().w = false;
            plateform.transform.GetComponent<handleToRotate>().q = false;
        }
        // The graph is rescanned 0.5 s of real time after release, and only if an A* instance
        // exists.
        StartCoroutine(scan());

    }

    public bool PlayerRot { set { playerRot = value; } }
    IEnumerator scan()
    {

        yield return new WaitForSecondsRealtime(0.5f);
        if (AstarPath.active != null)
        {
            AstarPath.active.Scan();
        }
    }
    void Start()
    {
        // The pivot is the object's own world position at start, so it turns in place.
        point = transform.TransformPoint(Vector3.zero) ;
        if (levelSelect == true && handle == true)
        {
            StartCoroutine(turnToSavedLevel());

        }

    }
    IEnumerator turnToSavedLevel()
    {
        canRotate = false;
        // Each level is worth 36 degrees, ten to a full turn; for example, level 3 gives 108.
        int degrees = PlayerPrefs.GetInt("level" , 0) * 36; 
        // The handle jumps at once (duration 0) to one step short of the saved level, and the 1 s
        // tween below adds the final -36; for level 3 that is -72, then -108.
        transform.DOLocalRotate(new Vector3(0, -degrees + 36, 0), 0, RotateMode.LocalAxisAdd);
        for (int i = 0; i < gears.Length; i++)
        {
            
            // Gears alternate by index, with even ones turning -36 and odd ones +36 over the same
            // second.
            if(i%2 == 0)
            {
                gears[i].transform.DOLocalRotate(new Vector3(0, -36, 0), 1, RotateMode.LocalAxisAdd);
            }
            else
            {
                gears[i].transform.DOLocalRotate(new Vector3(0, 36, 0), 1, RotateMode.LocalAxisAdd);
            }
                
        }
        transform.DOLocalRotate(new Vector3(0, -36, 0), 1, RotateMode.LocalAxisAdd);
        audiomanager.ad.gearSound(Vector3.zero);
        yield return new WaitForSeconds(1f);
        // Dragging stays blocked until the one-second turn has ended, and then the graph is
        // rescanned.
        canRotate = true;
        AstarPath.active.Scan();
    }

    void Update()
    {
        

        if (canRotate == false && handle == false)
            return;
        angle = 0;
        if (q == true) {
            if(levelSelect == true) {
                // Level select turns at 40 degrees per second against 216 otherwise; at 60 fps
                // that is about 0.67 and 3.6 degrees per frame.
                angle = -Time.deltaTime * 40;
            } else {
                angle = -Time.deltaTime * 216;
            }
        } else if (w == true) {
            if(levelSelect == true) {
                angle = Time.deltaTime * 40;
            } else {
                angle = Time.deltaTime * 216;
            }
        } else {
            // The snap target is the nearest multiple of 90: m_Angle 130 gives floor(175/90)*90 =
            // 90, and 136 gives 180.
            float target = Mathf.Floor((m_Angle + 45) / 90) * 90;
            if (levelSelect == true)
            {
                // In level select the step is 36 degrees: m_Angle 50 gives floor(68/36)*36 = 36.
                target = Mathf.Floor((m_Angle + 18) / 36) * 36;
            }
            angle = target - m_Angle;
            // A gap over 1 degree closes by an eighth per frame, so 44 gives 5.5 this frame; a gap
            // of 1 degree or less closes at once.
            if (Mathf.Abs(angle) > 1)
                angle *= 0.125f;
            // rotating is set on any frame that turns and cleared once the snap lands exactly on
            // the target.
            if (rotating && angle == 0)
            {
                rotating = false;
            }
        }

        m_Angle += angle;
        // Wrapping keeps m_Angle between 0 and 360, so 355 + 6 = 361 becomes 1; exactly 360 is
        // kept as it is.
        while (m_Angle > 360)
            m_Angle -= 360;
        while (m_Angle < 0)
            m_Angle += 360;

        // The object turns about the world-space point and axis by this frame's angle.
        transform.RotateAround(point, axis, angle);
        if (angle != 0)
            rotating = true;

    }

}
