/*
 * Runs the menu UI from PlayerPrefs flags: Start schedules the swipe tutorial and may show
 * panel[0], the end camera or panel[1], then clears lastlevel. Update dismisses the tutorial on a
 * click or Escape; otherwise Escape closes the first open panel or opens the last one. notRated
 * and rated count answers until rate is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class panelHandler : MonoBehaviour
{
    public GameObject[] panel;
    public GameObject loading;
    public Image slide;
    public GameObject swipeTutorial;
    bool exit;
    public GameObject camera;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("level tutorial", 0) == 0)
        {
            StartCoroutine(tutorialDelay()); 
        }

        if (PlayerPrefs.GetInt("rate", 0) == 0 && PlayerPrefs.GetInt("alevel", 0) >= 3)
        {
            panel[0].SetActive(true);
        }
        Debug.Log(" last level    " + PlayerPrefs.GetInt("lastlevel", 0) + "alevel   " + PlayerPrefs.GetInt("alevel", 0));
        if (PlayerPrefs.GetInt("alevel", 0) > 9 && PlayerPrefs.GetInt("end", 0) == 0 && PlayerPrefs.GetInt("lastlevel", 0) == 1)
        {
            camera.SetActive(true);
            PlayerPrefs.SetInt("end", 1);
        }
        else if (!panel[0].activeInHierarchy && Random.Range(0f, 4f) < 1f && PlayerPrefs.GetInt("lastlevel", 0) == 1)
        {
            panel[1].SetActive(true);
           
        }
        // Clearing lastlevel here means the end camera or panel[1] is considered only once per
        // return with lastlevel set to 1.
        PlayerPrefs.SetInt("lastlevel", 0);
    }
    
    IEnumerator tutorialDelay()
    {
        yield return new WaitForSeconds(4f);
        swipeTutorial.SetActive(true);
    }
    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("lastlevel", 0);
    }
    IEnumerator firstloading()
      {
        while (slide.fillAmount < 1)
        {
            yield return new WaitForSeconds(0.1f);
            slide.fillAmount += 0.1f;
        }
        loading.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so this reads as (click and tutorial shown) or (tutorial shown
        // and Escape).
        if (Input.GetMouseButton(0) && swipeTutorial.activeInHierarchy || (swipeTutorial.activeInHierarchy && Input.GetKeyUp(KeyCode.Escape)))
        {
            swipeTutorial.SetActive(false);
            PlayerPrefs.SetInt("level tutorial", 1);
        }
        else if(Input.GetKeyUp(KeyCode.Escape) && !swipeTutorial.activeInHierarchy)
        {
            audiomanager.ad.clickSound();
            exit = true;
            for (int i = 0; i < panel.Length; i++)
            {
                if (panel[i].activeInHierarchy)
                {
                    panel[i].SetActive(false);
                    exit = false;
                    break;
                }
            }
            if(exit)
            {
                // With nothing open, Escape opens the last panel; a further Escape closes it in
                // the loop above.
                panel[panel.Length-1].SetActive(true);
            }
        }
    }
    public void exitGame()
    {
        Application.Quit();
    }


    public void notRated()
    {
        // The counter goes from 0 to 3 over three calls, and the fourth call sets rate; rated sets
        // it on its third call.
        if (PlayerPrefs.GetInt("notrated", 0) == 3)
        {
            PlayerPrefs.SetInt("rate", 1);
        }
        else
        {
            PlayerPrefs.SetInt("notrated", PlayerPrefs.GetInt("notrated", 0) + 1);
        }
    }
    public void rated()
    {
        PlayerPrefs.SetInt("rated", PlayerPrefs.GetInt("rated", 0) + 1);
        if (PlayerPrefs.GetInt("rated",0)==3)
        {
            PlayerPrefs.SetInt("rate", 1);
        }
    }
}
