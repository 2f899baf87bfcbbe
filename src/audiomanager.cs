/*
 * Keeps music and effect mute states and volumes in PlayerPrefs, mirrors them on SoundManager and
 * on button sprites, and offers named sound-effect shortcuts. ad is set in Awake so other scripts
 * can use it from their Start. The flags use 1 for sound on and 0 for muted, and they index the
 * two-sprite arrays directly. Every shortcut goes through playSfx.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class audiomanager : MonoBehaviour
{
    public static audiomanager ad;
    public Sprite[] music, sfx;
    public Image musicButton, sfxButton;
    public int musicMute, sfxMute;
    [Header("Use Audio Slider")]
    public bool musicAndSfxSlider;

    [ConditionalHide("musicAndSfxSlider", true)]
    public Slider musicSlider, sfxSlider;

    private void Awake()
    {
        ad = this;
    }
    private void Start()
    {
        // Defaults of 1 mean a first run starts unmuted.
        musicMute = PlayerPrefs.GetInt("musicmute", 1);
        sfxMute = PlayerPrefs.GetInt("sfxmute", 1);
        musicButton.sprite = music[musicMute];
        sfxButton.sprite = sfx[sfxMute];
        // The IsMusicMuted check skips the MuteMusic call when SoundManager already reports music
        // as muted.
        if (musicMute == 0 && !SoundManager.IsMusicMuted())
        {
            SoundManager.MuteMusic();
        }
        if (sfxMute == 0 && !SoundManager.IsSFXMuted())
        {
            SoundManager.MuteSFX();
        }
        // Slider values are restored only when the option is on and both sliders are assigned.
        if (musicSlider != null && sfxSlider != null && musicAndSfxSlider)
        {
            musicSlider.value = PlayerPrefs.GetFloat("musicvol", 1);
            sfxSlider.value = PlayerPrefs.GetFloat("sfxvol", 1);
        }
    }
    public void mutemusic()
    {
        SoundManager.MuteMusic();
        // The flag flips on its own, whatever SoundManager's state is. For example, 1 becomes 0,
        // which shows sprite music[0] and saves 0.
        musicMute = musicMute == 1 ? 0 : 1;
        musicButton.sprite = music[musicMute];
        PlayerPrefs.SetInt("musicmute", musicMute);
        clickSound();
    }
    public void mutesfx()
    {
        SoundManager.MuteSFX();
        sfxMute = sfxMute == 1 ? 0 : 1;
        sfxButton.sprite = sfx[sfxMute];
        PlayerPrefs.SetInt("sfxmute", sfxMute);
        clickSound();
    }
    public void playSfx(string name, Vector3 pos = new Vector3(), float vol = 0.5f)
    {
        if (SoundManager.IsSFXMuted())
        {
            return;
        }
        // A zero position plays a non-positional sound with SoundManager's default arguments and
        // ignores vol. Any other position plays the sound at that position at volume vol.
        if (pos == Vector3.zero)
        {
            SoundManager.PlaySFX(name);
        }
        else
        {
            SoundManager.PlaySFX(name, false, 0,vol, 1,pos);
        }

    }
    public void setMusicvolume( )
    {
        // The value applied is also saved, so Start can restore it to the slider.
        SoundManager.SetVolumeMusic(musicSlider.value);
        PlayerPrefs.SetFloat("musicvol", musicSlider.value);
    }
    public void setSfxvolume()
    {
        SoundManager.SetVolumeSFX(sfxSlider.value);
        PlayerPrefs.SetFloat("sfxvol", sfxSlider.value);
    }
    public void swingSound(Vector3 pos = new Vector3())
    {

        playSfx("swing", pos, 0.5f);
    }
    public void shootingArrowSound(Vector3 pos = new Vector3())
    {
        playSfx("shooting arrow", pos, 0.5f);
    }
    public void buttonSound(Vector3 pos = new Vector3())
    {

        playSfx("button", pos, 0.5f);
    }
    public void levelSelection()
    {

        playSfx("level select");
    }

    public void axeSound(Vector3 pos = new Vector3())
    {
        // The axe plays quieter, at 0.3, when it is given a position.
        playSfx("axe", pos, 0.3f);
    }
    public void weightSound(Vector3 pos = new Vector3())
    {
       
        playSfx("weight", pos);
    }
    public void clickSound()
    {
        playSfx("click");
    }
    public  void gamefailSound()
    {
        playSfx( "gameover");
    }
    public void teleportSound()
    {
        playSfx("teleport");
    }
    public void winSOund()
    {
        playSfx("win");
    }
    public void gearSound(Vector3 pos = new Vector3())
    {
        playSfx("gear", pos, 0.5f);
    }
    public void platformSound(Vector3 pos = new Vector3())
    {
        playSfx("platform", pos, 0.5f);
    }
}
