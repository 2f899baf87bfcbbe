using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using DG.Tweening;
using UnityEngine.SceneManagement;
/// <summary>
/// Lift that toggles between local Y height and basevalue when a player enters, then rescans the
/// pathfinding grid once the move ends.
/// </summary>
public class lift : MonoBehaviour
{
    public float height;
    public float basevalue;
    public float time = 5f;
    public bool up;
    public bool entered; /// to track the collision is done before or not    
    private bool initialUp;


    private void Start()
    {
        // Remembers the starting side so reset can restore it.
        initialUp = up;
    }
    public void reset()
    {
        // Stops a pending move and its scan, so the scan cannot flip up after the reset; the
        // player's path search that the scan would have turned back on is turned on here.
        StopAllCoroutines();
        FindObjectOfType<AIPath>().canSearch = true;
        // Kills the tweens on this transform before snapping, so a running move cannot
        // overwrite the reset position.
        DOTween.Kill(transform);
        if (initialUp)
            transform.DOLocalMoveY(height, 0, false);
        else
            transform.DOLocalMoveY(basevalue, 0, false);
        // Restores the direction flag so the next trigger moves the same way as at level start.
        up = initialUp;
    }
    private void OnTriggerExit(Collider other)
    {
        entered = false;
    }
    private void OnTriggerEnter(Collider other)
    {

        // Logs the direction before the move, since up only flips after the scan finishes.
        Debug.Log("lift " + up.ToString());
        if (other.transform.tag.StartsWith("player"))
        {
            StartCoroutine(liftmovement(other.gameObject)); ///call the main movement            
        }
    }
    /// <summary>
    /// Waits 0.4 s, then moves only if no move is already in progress; entered blocks repeat
    /// triggers until OnTriggerExit clears it.
    /// </summary>
    IEnumerator liftmovement(GameObject player)                         /// function for moving the lift
    {
        yield return new WaitForSecondsRealtime(.4f);
        if (!entered)
        {

            entered = true;
            if (!up)
            {
                // Stops the player's path search while the lift moves, so it does not plan on a
                // grid that is about to change.
                player.GetComponent<AIPath>().canSearch = false;                   /// will not allow scan untile object is completely loaded                                                           /// trigger will not execute more than once at a time   
                transform.DOLocalMoveY(height, time, false);         /// moving animation    
                StartCoroutine(scan(player));                       /// function to prebake the nav mesh to avoid errors   
            }
            else
            {
                transform.DOLocalMoveY(basevalue, time, false);       /// invers of above 
                player.GetComponent<AIPath>().canSearch = false;
                StartCoroutine(scan(player));
            }
        }
    }
    /// <summary>
    /// Re-enables searching and rebuilds the grid after the tween ends, e.g. time 5 gives a 5.1 s
    /// wait.
    /// </summary>
    IEnumerator scan(GameObject player)
    {
        yield return new WaitForSecondsRealtime(time + 0.1f);         /// sleep for sometime to complete the animation and perform scan
        player.GetComponent<Pathfinding.AIPath>().canSearch = true;
        AstarPath.active.Scan();                                    //scan the grid for dispathching
        // Flips direction only after the move, so a retrigger during the move still goes the old
        // way.
        up = !up;
    }
}
