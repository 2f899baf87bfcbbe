/*
 * Repeatedly fires one reused copy of prop from the reference transform. After a first delay, each
 * cycle shows the copy, plays the arrow sound, tweens it along one axis for a second, hides it,
 * pauses and then restarts itself. Disabling the component destroys both the copy and this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class killingprops : MonoBehaviour
{
    public bool x, y, z, firstRow;
    public int time;
    public float distance;
    public GameObject prop;
    public Transform reference;
    public bool fast;
    public bool firstTime;
    bool enable; 
    GameObject copy;
    private void Start()
    {
            // The copy has no parent, so DOLocalMove targets world coordinates: distance is an end
            // value on that axis, not an offset.
            copy = GameObject.Instantiate(prop, Vector3.zero, Quaternion.AngleAxis(-90, Vector3.up));
            copy.transform.position = reference.position;
            copy.transform.rotation = reference.rotation;
            copy.SetActive(false);
      
        StartCoroutine(spawner());
    }
    IEnumerator spawner()
    {
       
            if (!firstTime)
            {
                firstTime = true;
                // The first-row wait lasts time seconds in scaled time. Other rows wait a real 0,
                // 1 or 2 seconds, since integer Random.Range excludes 3.
                if (firstRow)
                {
                    yield return new WaitForSeconds(time);
                }
                else
                {
                    yield return new WaitForSecondsRealtime(Random.Range(0, 3));
                }
            }
                yield return new WaitForSecondsRealtime(1);
        copy.transform.position = reference.position;
            copy.SetActive(true);
        audiomanager.ad.shootingArrowSound(transform.position);
        // Axis priority is y, then x, then z; with none set, the copy appears without moving.
        if (y)
        {
            copy.transform.DOLocalMoveY(distance, 1);
        }
        else if (x)
        {
            copy.transform.DOLocalMoveX(distance, 1);
        }
        else if (z)
        {
            copy.transform.DOLocalMoveZ(distance, 1);
        }
            yield return new WaitForSecondsRealtime(1);
            copy.SetActive(false);
        if(!fast)
        yield return new WaitForSecondsRealtime(1);
        else
            yield return new WaitForSecondsRealtime(0);
        StartCoroutine(spawner());
       
    }
    private void OnDisable()
    {
        Destroy(copy);
        Destroy(gameObject);
    }
}
