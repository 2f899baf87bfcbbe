/*
 * Drag-driven rotation of handles, gears and platforms, with one component class playing both
 * roles. A handle object reads horizontal mouse movement while it is dragged. It sets its own q
 * (negative) or w (positive) flag and the matching flag on its platform's handleToRotate, or on
 * each level-select gear; gears whose names start with "l" turn the other way. While a flag is
 * set, each instance's Update turns its object around a pivot at a fixed speed. With no flag set,
 * it eases to the nearest 90° step, or 36° in level select. Releasing the handle clears the flags
 * and rescans pathfinding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


using DG.Tweening;


public class handleToRotate : MonoBehaviour
{
    public Vector3 origin, hide;
    public GameObject handel;
    private bool rotating;
    public bool levelSelect,handle;
    private float rotSpeed = 20f;
    public GameObject plateform;
    public GameObject[] gears;
    private float m_Angle =  0f;
    float angle = 0;
    public Vector3 point;
   public Vector3 axis;
    public Vector3 axisForPlateform;
    private bool canRotate=true;
    private bool playerRot;
    public bool q,w;
    public bool hideRotateDemo;
    public GameObject rotateDemo;
    private void OnTriggerEnter(Collider other)
    {
        // Only the exact tag "player" hides the handle, while exit accepts any tag that starts
        // with "player".
        if (other.CompareTag("player"))
        {
            // DOKill stops an unfinished slide so the new one does not fight it. While the player
            // is inside, canRotate blocks dragging.
            handel.transform.DOKill();
            canRotate = false;
            handel.transform.DOLocalMove(hide, 1f);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag.StartsWith("player"))
        {
            handel.transform.DOKill();
            canRotate = true;
            handel.transform.DOLocalMove(origin, 1f);
        }
       
    }
    public void unhide()
    {
        handel.transform.DOLocalMove(origin, 1);
    }
    

    void OnMouseDrag()
    {
        if (hideRotateDemo)
        {
            rotateDemo.SetActive(false);
            hideRotateDemo = false;
        }
        // The demo is hidden before this check, so it happens even on objects that are not
        // handles.
        if (!handle)
            {
               return;
            }
       
        if (!canRotate)
        {
            return;
        }
      float x = Input.GetAxis("Mouse X");
        // The sign of this frame's horizontal mouse delta picks the direction. A zero delta clears
        // every flag, so driven objects start snapping while the mouse is held still.
        if (x > 0)
        {
            w = true;
            q = false;
            if (handle)
            {
                if (levelSelect)
                {
                    foreach (GameObject gear in gears)
                    {
                        // "l"-prefixed gears get the reverse of the handle's own direction:
                        // dragging right sets w on the handle but q on those gears.
                        if (gear.name.StartsWith("l"))
                        {
                            gear.transform.GetComponent<handleToRotate>().q = true;
                            gear.transform.GetComponent<handleToRotate>().w = false;
                        }
                        else
                        {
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
        if (x < 0 && handle)
        {
            w = false;
            q = true;
            if (levelSelect )
            {
                foreach (GameObject gear in gears)
                {
                    if (gear.name.StartsWith("l"))
                    {
                        gear.transform.GetComponent<handleToRotate>().q = false;
                        gear.transform.GetComponent<handleToRotate>().w = true;
                    }
                    else
                    {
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
        if (x == 0 )
        {
            q = false;
            w = false;
            if (handle )
            {
                if (levelSelect)
                {
                    foreach (GameObject gear in gears)
                    {
                        if (gear.name.StartsWith("l"))
                        {
                            gear.transform.GetComponent<handleToRotate>().q = false;
                            gear.transform.GetComponent<handleToRotate>().w = false;
                        }
                        else
                        {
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
    void OnMouseUp()
    {
        if (!handle)
        {
            return;
        }
        w = false;
        q = false;
        if (levelSelect)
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
        // Rotation moves walkable geometry, so the pathfinding graph is rebuilt half a real second
        // after release.
        StartCoroutine(scan());
    }
    public bool PlayerRot
    {
        set
        {
            playerRot = value;
        }
    }

    IEnumerator scan()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        if (AstarPath.active != null)
        {
            AstarPath.active.Scan();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // The pivot is this object's world origin at start and is not updated if the object later
        // moves.
        point = transform.TransformPoint(Vector3.zero);
        if (levelSelect && handle)
        {
            StartCoroutine(turnToSavedLevel());
        }
    }
    IEnumerator turnToSavedLevel() {
        // Blocks drag input during the one-second turn.
        canRotate = false;
        int degrees;
        // Each level is 36 degrees of wheel. The saved level is used when level+1 is below alevel,
        // otherwise alevel. Example: level 2 with alevel 5 gives degrees = 72.
        if (PlayerPrefs.GetInt("level", 0) + 1 >= PlayerPrefs.GetInt("alevel", 0))
        {
            degrees = PlayerPrefs.GetInt("alevel", 0) * 36;
        }
        else
        {
            degrees = PlayerPrefs.GetInt("level", 0) * 36;
        }
        // Jump instantly by -degrees+36, then the tween below adds -36 over one second, ending at
        // -degrees. For degrees = 72 it jumps to -36 and ends at -72.
        transform.DOLocalRotate(new Vector3(0, -degrees + 36 , 0), 0, RotateMode.LocalAxisAdd);
        for (int i = 0; i < gears.Length; i++)
        {
            // Even-index gears turn -36° and odd-index gears +36°, so neighbouring gears spin in
            // opposite directions.
            if (i % 2 == 0)
            {
                gears[i].transform.DOLocalRotate(new Vector3(0, -36f, 0), 1, RotateMode.LocalAxisAdd);
            }
            else
            {
                gears[i].transform.DOLocalRotate(new Vector3(0, 36, 0), 1, RotateMode.LocalAxisAdd);

            }

        }
        transform.DOLocalRotate(new Vector3(0, -36, 0), 1, RotateMode.LocalAxisAdd);
        audiomanager.ad.gearSound();
        yield return new WaitForSeconds(1f);
        canRotate = true;
        
        AstarPath.active.Scan();

    }
    // Update is called once per frame
    void Update()
    {
        // Returns only when both are false, so a handle keeps running Update even while canRotate
        // is false.
        if (!canRotate && !handle)
        {
            return;
        }
        angle = 0;
        if (q)
        {
            if (levelSelect)
            {
                // Speeds are in degrees per second: 40 in level select and 216 otherwise, so one
                // second of held drag turns a platform 216°.
                angle = -Time.deltaTime * 40;
            }
            else
            {
                angle = -Time.deltaTime * 216;
            }
        }
         else if (w)
        {
            if (levelSelect)
            {
                angle = Time.deltaTime * 40;
            }
               
            else
            {
                angle = Time.deltaTime * 216;
            }
        }
        else
        {
            // Picks the nearest multiple of 90, rounding halves up. For example, m_Angle 100 gives
            // floor(145/90)*90 = 90, so the gap is -10.
            float target = Mathf.Floor((m_Angle + 45) / 90) * 90;
            if (levelSelect)
            {
                target = Mathf.Floor((m_Angle + 18) / 36) * 36;
            }
            angle = target - m_Angle;
            // Gaps over 1° close by an eighth each frame, so -10 becomes -1.25. Smaller gaps are
            // closed in one step, which makes the angle land exactly on the target.
            if (Mathf.Abs(angle) > 1)
                angle *= 0.125f;
            if (rotating && angle == 0.0f)
            {
                rotating = false;
            }
        }

        m_Angle += angle;

        // keep angle within [0..360] range to make limiting values easier to understand for humans
        while (m_Angle > 360)
            m_Angle -= 360;
        // Values up to and including 360 are kept; 370 becomes 10 and -5 becomes 355.
        while (m_Angle < 0)
            m_Angle += 360;


        // Applies only this frame's step around the pivot and axis; m_Angle is the running total
        // that snapping uses.
        transform.RotateAround(point, axis, angle);

        if (angle != 0)
        {
            // rotating is set on any non-zero step and cleared only when a snap step is exactly
            // zero.
            rotating = true;
        }
    }
    
}
