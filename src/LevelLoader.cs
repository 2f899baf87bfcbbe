/*
 * Shows a loading screen and loads scenes asynchronously while filling an Image as a progress bar.
 * LoadLevel waits 0.1 s, then loads scene 3 if the story flag is 0 and build index 0 is active;
 * otherwise it loads the scene numbered level. retry loads scene 2. playSfx passes named sounds to
 * SoundManager unless effects are muted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public GameObject loadingScene;
    public Image Slider;
    public int level;
    public bool load;
    public bool levelLoading;
    public string[] romanNumbers;

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 30;
        
        if (load)
        {
            LoadLevel();
        }
            // This runs right after LoadLevel has started its 0.1 s wait. When both apply, the
            // flag is already 1 by the time the scene is chosen, so scene level is loaded instead
            // of scene 3.
            if (PlayerPrefs.GetInt("story", 0) == 0 && levelLoading)
            {
                GetComponent<Animator>().enabled = true;
                PlayerPrefs.SetInt("story", 1);
            }

        
        
    }
    public void retry()
    {

        loadingScene.SetActive(true);
        StartCoroutine(LoadYourAsyncScene(2));
    }
    IEnumerator LoadYourAsyncScene(int i)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(i);



        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
            // maps it to 0–1; a progress of 0.45 fills half the bar.
            float progress = Mathf.Clamp01(asyncLoad.progress / .9f);
            Slider.fillAmount = progress;
            yield return null;
        }
    }
    public void LoadLevel()
    {
        // loadScreen waits in scaled time, so resetting timeScale to 1 lets its 0.1 s wait finish
        // even if the game was paused at 0.
        Time.timeScale = 1;
       
        loadingScene.SetActive(true);
        if (levelLoading)
        {
            // romanNumbers is indexed by the saved level, so it needs more entries than the
            // highest saved level.
            loadingScene.transform.GetChild(0).GetComponent<Text>().text ="CHAPTER  "+ romanNumbers[PlayerPrefs.GetInt("level")];
        }
        StartCoroutine(loadScreen());
            
    }

    IEnumerator loadScreen()
    {
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(LoadYourAsyncScene());
    }
  
    IEnumerator LoadYourAsyncScene()
    {
        if (PlayerPrefs.GetInt("story", 0) == 0 && SceneManager.GetActiveScene().buildIndex == 0)
        {
            
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(3);

          

            // Wait until the asynchronous scene fully loads
            while (!asyncLoad.isDone)
            {
                float progress = Mathf.Clamp01(asyncLoad.progress / .9f);
                Slider.fillAmount = progress;
                yield return null;
            }
        }
        else
        {

            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(level);

           

            // Wait until the asynchronous scene fully loads
            while (!asyncLoad.isDone)
            {
                float progress = Mathf.Clamp01(asyncLoad.progress / .9f);
                Slider.fillAmount = progress;
                yield return null;
            }
        }
    }
    IEnumerator loadAsynchronously(int sceneIndex)
    {
        loadingScene.SetActive(true);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / .9f);
            Slider.fillAmount = progress;
            yield return null;
        }
    }
    public void storyLevel()
    {
        PlayerPrefs.SetInt("story", 0);
       

            SceneManager.LoadScene(3);
    }
    public void clickSound()
    {
        playSfx("click");
    }
    public void playSfx(string name, Vector3 pos = new Vector3(), float vol = 0.5f)
    {
        if (SoundManager.IsSFXMuted())
        {
            return;
        }
        // A zero position gives a non-positional sound at a fixed volume of 0.3 and ignores vol. A
        // sound meant for the world origin also takes this path.
        if (pos == Vector3.zero)
        {
            SoundManager.PlaySFX(name, false, 0, 0.3f);
        }
        else
        {
            SoundManager.PlaySFX(name, false, 0, vol, 1, pos);
        }

    }
}
