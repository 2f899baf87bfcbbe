/*
 * Drives the player character by setting animator flags for running, dying and a button-press
 * spell. A left click on a "nodes"-tagged collider in the "path" layer plays a click sound, moves
 * a particle marker there and gives that node to the AIDestinationSetter as the pathfinding goal.
 * Touching a collider whose tag starts with "dead" stops play while revived is true. If the
 * "saved" preference starts with "yes", the player revives after a second and the flag is spent;
 * otherwise a failure panel and an interstitial appear. The A* graph is rescanned shortly after
 * the component is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public AIDestinationSetter target;

    public bool levelSelect;
    public Transform targetObject;

    public GameObject particle;

    private levelSelector selector;
    public bool canPlay = true;
    private Vector3 fp;
    
    public bool revived = true;

    private GameObject image;
    
    
    public Animator anim;
    public Transform t;
    void Start()
    {
        // The Animator is read from the first child, so the animated model must stay at child
        // index 0.
        anim = transform.GetChild(0).GetComponent<Animator>();
        if(levelSelect == true)
             selector = FindObjectOfType<levelSelector>();
        image = GameObject.FindGameObjectWithTag("image");
        target = transform.GetComponent<AIDestinationSetter>();


    }

   public void run()
    {
        anim.SetBool("Run", true);
    }

    public void stop()
    {
        anim.SetBool("Run", false);
    }

    public void death()
    {
        anim.SetBool("Run", false);
      
        anim.SetBool("Die", true);
    }

    public void pressButton()
    {
        anim.SetBool("Run", false);
        anim.SetBool("Spell Attack 01", true);
        StartCoroutine(resetButtonAnim());
           
    }
    IEnumerator resetButtonAnim()
    {
        yield return new WaitForSeconds(1f);
        anim.SetBool("Spell Attack 01", false);
    }

    public void revive()
    {
        anim.SetBool("Die", false);
    }


    void Update()
    {
        // P wipes every saved preference, including the "saved" revive flag and the "level" and
        // "alevel" progress values.
        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerPrefs.DeleteAll();
        }
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && levelSelect == false && canPlay == true)
        {
             // 1 << layer index limits the ray to the "path" layer, and Mathf.Infinity accepts a
             // hit at any distance.
             if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("path")))
            {
                if (hit.transform.tag.Equals("nodes"))
                {
                    // AIPath is switched off after a revive, so the next valid click is what lets
                    // the player move again.
                    if(!transform.GetComponent<Pathfinding.AIPath>().enabled)
                    {
                        transform.GetComponent<Pathfinding.AIPath>().enabled = true;
                    }
                    audiomanager.ad.clickSound();
                    particle.SetActive(false);
                    // The marker is hidden, moved to the node's origin in world space, then shown
                    // again.
                    particle.transform.position = hit.transform.TransformPoint(Vector3.zero);
                    particle.SetActive(true);
                    target.targetASTAR = hit.transform;
                }
                    

               

            }
        }
            


    }

    public void levelselect()
    {
        // Only while the selector allows rotation does a call mark a level as chosen and send the
        // player toward the object tagged "cube".
        if(selector.canrotate == true)
        {
            FindObjectOfType<levelSelector>().levelselected = true;
            audiomanager.ad.clickSound();
            target.targetASTAR = GameObject.FindGameObjectWithTag("cube").transform;
        }
        
    }
    void OnEnable()
    {
        // The wait is 1.1 s of real time, so it runs even when Time.timeScale is zero.
        StartCoroutine(scan()); 

    }
    IEnumerator scan(float time = 1.1f)
    {

        yield return new WaitForSecondsRealtime(time);
        AstarPath.active.Scan();
    }
    private void OnTriggerEnter(Collider other) {
        if(other.tag.StartsWith("dead") && revived == true)
        {
            // revived is cleared first, so later hazard contacts are ignored while it stays false.
            revived = false;
            death();
            canPlay = false;

            // Pointing the destination at its own transform makes the pathfinder hold the player
            // where it stands.
            target.targetASTAR = transform;
            // A "saved" value starting with "yes" grants one revive, and it is set to "no"
            // straight away so that revive is used up.
            if (PlayerPrefs.GetString("saved").StartsWith("yes"))
            {
                StartCoroutine(reviveDead());
                transform.GetComponent<Pathfinding.AIPath>().enabled = false;
                PlayerPrefs.SetString("saved" , "no");
            }
            else
            {
                StartCoroutine(playerDead());
            }
                
            audiomanager.ad.gamefailSound();

        }
    }

    IEnumerator playerDead()
    {
        yield return new WaitForSeconds(1f);
        // The panel's first child is shown with its second child hidden and its third shown, so
        // the hierarchy order must match.
        GameObject.FindGameObjectWithTag("conpanel").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("conpanel").transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
         GameObject.FindGameObjectWithTag("conpanel").transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(true);
        GoogleMobileAdsDemoScript.instance.ShowInterstitial();
    }
    public void stopRun()
    {
        // stopRun and ResumeRun pause and resume movement without clearing the destination.
        transform.GetComponent<AIPath>().canMove = false;
        stop();

    }
    public void ResumeRun()
    {
        // The run animation restarts only when more than 2 units remain to the target, so a player
        // already there stays idle.
        if (Vector3.Distance(target.targetASTAR.position, transform.position) > 2f)
        {
            run();
        }
        StartCoroutine(waitForAnimation());
    }
    IEnumerator waitForAnimation()
    {
        // Movement is re-enabled 0.2 s after the run flag is set.
        yield return new WaitForSeconds(0.2f);
        transform.GetComponent<AIPath>().canMove = true;

         
    }
    IEnumerator reviveDead()
    {
        yield return new WaitForSeconds(1f);
        // On revive the panel's first child is shown and Die is cleared, but canPlay stays false
        // until resetTarget runs.
        GameObject.FindGameObjectWithTag("conpanel").transform.GetChild(0).gameObject.SetActive(true);
        revive();
    }

    IEnumerator levelFading()
    {
        yield return new WaitForSecondsRealtime(1.4f);
        image.transform.GetComponent<Image>().DOFade(1, 1);
        audiomanager.ad.levelSelection();
        yield return new WaitForSecondsRealtime(1f);
        revive();
        SceneManager.LoadScene(1);

    }

    public void resetTarget()
    {
        // Clears the destination to the player itself and lets clicks move the player again.
        target.targetASTAR = transform;
        StartCoroutine(activate());
        canPlay = true;

    }
    IEnumerator activate()
    {
        
        yield return new WaitForSeconds(1f);
    }

}
