/*
 * Sets up a level scene's opening view and handles reviving the player. Start picks a level index
 * from the saved level and the tutorial flag, puts the main camera at that level's first point,
 * turns that level object on and fades the tagged "image" overlay out. A second later it tweens
 * this object to the level's third point. revive restores the player and this object from saved
 * PlayerPrefs coordinates and resets every lift; half a second later it rescans pathfinding and
 * closes the continue panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class cameraplacer : MonoBehaviour
{

    public static cameraplacer instance;
    public int level;
    float  musicvol, sfxvol;
    public GameObject image;
    public bool showData;
    public Transform[] camera1Positions;
    public Transform[] camera2position;
    public Transform[] camera3position;
    public GameObject[] levels;
    public bool test;
    private GameObject player;
    public GameObject continuePanel;
    public GameObject videobtndialog;
    private void Awake()
    {
        // With test set, the inspector value of level is kept instead of the saved one.
        if (!test)
        {
            level = PlayerPrefs.GetInt("level");
        }
    }
    void Start()
    {
        // instance is only assigned here, so it stays null until this Start has run.
        instance = this;
        image = GameObject.FindGameObjectWithTag("image");
        image.SetActive(true);
        // Forces full opacity at once; the next tween then fades the overlay to clear over one
        // second.
        image.transform.GetComponent<Image>().DOFade(1, 0);
        image.transform.GetComponent<Image>().DOFade(0, 1);
        // Index 0 of the position and level arrays is the tutorial, and saved level n uses index n
        // + 1, so level 2 uses index 3. Those arrays therefore need at least level + 2 entries.
        if (PlayerPrefs.GetInt("tut", 0) == 0)
        {
            Camera.main.transform.position = camera1Positions[0].position;
            levels[0].SetActive(true);

            StartCoroutine(levelShow());
        }
        else
        {
            Camera.main.transform.position = camera1Positions[level + 1].position;

            levels[level + 1].SetActive(true);
            StartCoroutine(levelShow());
        }

    }
    public void Watchvideo()
    {
        // The dialog is hidden only when a video is ready, but the show call runs either way.
        if (GoogleMobileAdsDemoScript.instance.IsVideoLoad())
        {
            videobtndialog.SetActive(false);
        }
        GoogleMobileAdsDemoScript.instance.ShowRewardBasedVideo();
    }
    IEnumerator levelShow()
    {
        yield return new WaitForSeconds(1);
        if (PlayerPrefs.GetInt("tut", 0) == 0)
        {
            transform.DOMove(camera3position[0].position, 2);
        }
        else
        {

            transform.DOMove(camera3position[level + 1].position, 2);
        }
    }
   public void revive()
    {
        // player is cached here because continuepanel reads it half a second later.
        player = GameObject.FindGameObjectWithTag("player");
        player.GetComponent<PlayerController>().resetTarget();
        player.transform.position = new Vector3(PlayerPrefs.GetFloat("px"), PlayerPrefs.GetFloat("py"), PlayerPrefs.GetFloat("pz"));
        player.transform.eulerAngles = new Vector3(PlayerPrefs.GetFloat("prx"), PlayerPrefs.GetFloat("pry"), PlayerPrefs.GetFloat("prz"));
        transform.position = new Vector3(PlayerPrefs.GetFloat("cx"), PlayerPrefs.GetFloat("cy"), PlayerPrefs.GetFloat("cz"));

        lift[] lifts = FindObjectsOfType<lift>();
        foreach (lift elevator in lifts)
        {
            elevator.reset();
        }
        StartCoroutine(scan());
        StartCoroutine(continuepanel());
    }
    IEnumerator continuepanel()
    {
        yield return new WaitForSeconds(0.5f);

        continuePanel.SetActive(false);
        player.GetComponent<PlayerController>().revived = true;
    }
    IEnumerator scan()
    {
        yield return new WaitForSeconds(0.5f);

        AstarPath.active.Scan();
    }

}
