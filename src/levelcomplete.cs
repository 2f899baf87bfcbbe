/*
 * Ends a level when the player reaches this trigger. It unlocks the next level and plays the win
 * sound. It zooms the camera, opens the gate and shows an interstitial, then fades the overlay in
 * and calls LevelLoader.LoadLevel.
 */
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class levelcomplete : MonoBehaviour
{
    public Camera cam;
    public GameObject image;
    public GameObject gate;
    // Start is called before the first frame update  
    void Start()
    {
        cam = Camera.main;
        image = GameObject.FindGameObjectWithTag("image");
        image.SetActive(true);
        image.transform.GetComponent<Image>().DOFade(0, 6);
        // The flag is 1 while this scene runs and is cleared on quit.
        PlayerPrefs.SetInt("lastlevel", 1);
        Debug.Log(" last level    "+PlayerPrefs.GetInt("lastlevel",0));
      
    }
    private void OnTriggerEnter(Collider other) {
        if (other.tag.StartsWith("player")) {
            other.GetComponent<PlayerController>().stopRun();
            // Advances only when the current level is the highest one unlocked. For example, level
            // 3 with alevel 3 sets alevel to 4, while replaying an older level changes nothing.
            if (PlayerPrefs.GetInt("alevel", 0) == PlayerPrefs.GetInt("level"))
            {
                PlayerPrefs.SetInt("alevel", PlayerPrefs.GetInt("level") + 1);
            }
            other.GetComponent<PlayerController>().pressButton();
            audiomanager.ad.winSOund();
            StartCoroutine(zoomCamera());
            StartCoroutine(openGate());
        }
    }

    IEnumerator openGate() {
        yield return new WaitForSeconds(0.6f);
        gate.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        GoogleMobileAdsDemoScript.instance.ShowInterstitial();
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("lastlevel", 0);
    }
    IEnumerator zoomCamera()
    {

        yield return new WaitForSeconds(0.4f);

            // Shrinks by 0.3 per tick until the size is at most 18. Starting from 24, that takes
            // 20 ticks of about 0.01 s or one frame each.
            while (cam.orthographicSize > 18)
            {
                yield return new WaitForSeconds(0.01f);
                cam.orthographicSize -= 0.3f;
            }

        StartCoroutine(levelFading());
    }

    IEnumerator levelFading()
    {

        yield return new WaitForSecondsRealtime(0.5f);
        image.transform.GetComponent<Image>().DOFade(1, 1);


        yield return new WaitForSecondsRealtime(0.5f);
        // Loading starts when the one-second fade is only half done.
        FindObjectOfType<LevelLoader>().LoadLevel();

    }
}
