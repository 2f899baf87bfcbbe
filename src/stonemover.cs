using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// Pushable stone that moves along target points one per button press, keeping its Y, and rescans
/// the grid at each stop.
/// </summary>
public class stonemover : MonoBehaviour
{
    public Transform[] target;
    public float speed;
    private bool canMove;
    private bool sound;
    private PlayerController player;
    private int targetIndex;                      // to track the target
    private bool anim = true;
    private void Update()
    {
        // Stops all work once targetIndex passes the last target; it never reaches target.Length,
        // since the last step stays on the final index.
        if (targetIndex == target.Length) return;      // return if all the targets are achieved
        if (Vector3.Distance(transform.position, target[targetIndex].position) > 0 && canMove)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(target[targetIndex].position.x, transform.position.y, target[targetIndex].position.z), step);
        }

        // Exact zero distance is reached because MoveTowards lands on the target when step covers
        // the remainder.
        if (Vector3.Distance(transform.position, new Vector3(target[targetIndex].position.x, transform.position.y, target[targetIndex].position.z)) == 0 && canMove)
        {
            // player is set on trigger, which happens before canMove can become true.
            player.ResumeRun();
            canMove = false;                     // dont allow to mvoe untile its trigered
            AstarPath.active.Scan();            /// prebake the path before moving the player to the new position

            if (targetIndex + 1 < target.Length)
                targetIndex = targetIndex + 1;                          /// change the target 
            else
            {
                // At the final target later presses play no sound and do not stop the player.
                sound = true;
                anim = false;
            }
        }
    }
    IEnumerator delayanim()
    {
        yield return new WaitForSeconds(.8f);
        canMove = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        // Ignores the player while the stone is moving.
        if (other.tag.StartsWith("player") && !canMove)
        {
            player = other.GetComponent<PlayerController>();
            if (!sound)
                audiomanager.ad.buttonSound(transform.position);
            Debug.Log(targetIndex);
            if (anim)
            {
                player.stopRun();
                player.pressButton();
            }
            StartCoroutine(delayanim());
        }
    }
}
