/*
 * Runs one step of a tutorial chain using a hand pointer and a message object. A step marked first
 * shows its hint 4 seconds after Start. When a player enters, a plain step hides its message,
 * shows the next step's hint if next is set, and deactivates itself. A weight step hides its hint
 * and waits 3 seconds before doing the same. A text step shows its hint and hides everything after
 * textTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tutorial : MonoBehaviour
{
    public GameObject cmessage;
    public GameObject nextmessage;
    public GameObject hand;
    public GameObject nexthand;
    public bool next;
    public bool first;
    public bool text;
    public bool weight;
    public float textTime;
    private void Start()
    {
        if (first)
            StartCoroutine(showFirstHint());
    }

    IEnumerator showFirstHint()
    {
        yield return new WaitForSeconds(4);
        hand.SetActive(true);
        cmessage.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.StartsWith("player") && !text)
        {
            if (!weight)
            {
                if (next)
                {
                    nexthand.SetActive(true);
                    nextmessage.SetActive(true);
                }
                cmessage.SetActive(false);
                // Deactivating the object ends this step; further entries cannot reach it.
                gameObject.SetActive(false);
            }
            else
            {
                cmessage.SetActive(false);
                hand.SetActive(false);
                // The object stays active here because the coroutine runs on it; deactivating now
                // would stop it before the next hint appears.
                StartCoroutine(showNextAfterWeight());
            }
        }
       
        else if(other.tag.StartsWith("player")&&text)
        {
            cmessage.SetActive(true);
            hand.SetActive(true);
            StartCoroutine(textdisabler());
        }
    }
    IEnumerator showNextAfterWeight()
    {
        yield return new WaitForSeconds(3);
        if (next)
        {
            nexthand.SetActive(true);
            nextmessage.SetActive(true);
        }
        // The next hint is shown before the object is deactivated, which ends this step.
        gameObject.SetActive(false);
    }
    IEnumerator textdisabler()
    {
        yield return new WaitForSeconds(textTime);
        hand.SetActive(false);
        cmessage.SetActive(false);
        gameObject.SetActive(false);
    }
}
