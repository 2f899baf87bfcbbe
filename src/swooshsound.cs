/*
 * Provides sound hooks called by animation events and a trigger that shows a rotate demo once. The
 * swing and axe hooks go to audiomanager. The named effects go through playSfx, which returns
 * early when SoundManager reports effects muted. It calls SoundManager without a position when pos
 * equals Vector3.zero and with one otherwise. The trigger acts only while first is set and the
 * rotateDemo preference is still 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class swooshsound : MonoBehaviour {
    public bool first;
    public GameObject rotateDemo;
    public GameObject text;
    IEnumerator message()
    {
        text.SetActive(true);
        yield return new WaitForSeconds(4);
        text.SetActive(false);
    }
    public void swooshsound1()
    {
        audiomanager.ad.swingSound(transform.position);
    }
    public void axesound()
    {
        audiomanager.ad.axeSound(transform.position);
    }
    void OnTriggerEnter(Collider other)
    {
        // first must be set in the scene for the demo to show; it is cleared after the first
        // showing, so later entries return here.
        if (!first) return;
        
        if (PlayerPrefs.GetInt("rotateDemo",0) == 0)
        {
            FindObjectOfType<handleToRotate>().unhide();
            first = false;
            rotateDemo.SetActive(true);
        }       
    }
    #region Sound functions for animation
    public void dragonRoar()
    {
        playSfx("dragon roar");
    }
    public void eggCracking()
    {
        playSfx("egg cracking",Vector3.zero,0.3f);
    }
    public void dragonBlast()
    {
        playSfx("dragon blast");
    }
    public void dragonWings()
    {
        playSfx("dragon wings",transform.position,1.0f);
    }
    public void smallDragonFly()
    {
        playSfx("small wing", pos: Vector3.zero, vol: 1.0f);
    }
    public void dragonFall()
    {
        playSfx("dragon fall",pos: Vector3.zero, vol: 1.0f);
    }

    /// <summary>
    /// The default pos, new Vector3(), equals Vector3.zero, so calls without a position play the
    /// sound without a position, as do calls that pass Vector3.zero explicitly; volume defaults to
    /// 0.5.
    /// </summary>
    public void playSfx(string name, Vector3 pos = new Vector3(),float vol=0.5f)
    {
        if (SoundManager.IsSFXMuted())
            return;
        if (pos == Vector3.zero)
            SoundManager.PlaySFX(name, false, 0, vol);
        else
            SoundManager.PlaySFX(name, false, 0, vol, position: pos);
    }
    #endregion

}
