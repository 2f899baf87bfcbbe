/*
 * Each time it is enabled, this image takes the current sprite of the music or sfx image, as
 * musicb selects.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingButton : MonoBehaviour
{
    public Image music;
    public Image sfx;
    public bool musicb;
    Image self;
    void Awake()
    {
        self = transform.GetComponent<Image>();
    }
    private void OnEnable() {
        if(musicb)
        {
            self.sprite = music.sprite;
        }
        else
        {
            self.sprite = sfx.sprite;
        }
    }
}
