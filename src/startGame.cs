/*
 * Marks one level entry point, whose GameObject name must parse as its level number. On start, the
 * particle shows when "alevel" is at least that number, and the crystal shows only when it is
 * greater. When a collider with a tag starting "player" enters, it shows an interstitial, stores
 * the number as "level", plays a sound and loads the level after 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class startGame : MonoBehaviour
{
    private GameObject image;
    public GameObject particle;
    public GameObject crystel;
    void Start()
    {
        image = GameObject.FindGameObjectWithTag("image");
        if(PlayerPrefs.GetInt("alevel" ,0) >= int.Parse(transform.name))
        {
            particle.SetActive(true);
            if(PlayerPrefs.GetInt("alevel" ,0) > int.Parse(transform.name))
            {
                crystel.SetActive(true);
            }
        }
        else
        {
            particle.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag.StartsWith("player"))
        {
           GoogleMobileAdsDemoScript.instance.ShowInterstitial();
           PlayerPrefs.SetInt("level", int.Parse(transform.name));
           audiomanager.ad.levelSelection();
            StartCoroutine(levelFading());
        }
    }
    IEnumerator levelFading()
    {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<LevelLoader>().LoadLevel();
        yield return new WaitForSecondsRealtime(0.1f);

    }
}
