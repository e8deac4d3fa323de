/*
 * Runs the story screen shown before a level. Awake sets the localized story text and starts a 20
 * s timer that advances on its own, plus a 5 s gate after which a Fire1 press may advance early.
 * Either path sets press, stops the other coroutines and runs EndGame. EndGame hides the newspaper
 * animation, waits 1 s and loads LevelToLoad, or moves to level 1 if that scene is already active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadScreenController : MonoBehaviour
{
    public GameObject image;
    public GameObject storyText;

    private Text textScript;
    private bool press;
    private bool readyToSkip;

    private void Awake()
    {
        StartCoroutine(OpenLevelCoroutine());
        StartCoroutine(ReadyToSkip());
        SetStoryText();
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1") && readyToSkip)
        {
            if (!press)
            {
                // press keeps a second tap from starting EndGame again.
                press = true;
                PlayClick();
                StopAllCoroutines();
                StartCoroutine(EndGame());
            }
        }
    }

    private IEnumerator EndGame()
    {
        image.GetComponent<Animator>().SetTrigger("hideNewspaper");
        yield return new WaitForSeconds(1f);
        Handheld.StartActivityIndicator();

        if (hdoplatform.domain.AppController.Instance.LevelToLoad !=
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(
                hdoplatform.domain.AppController.Instance.LevelToLoad);
        }
        else
        {
            hdoplatform.domain.AppController.Instance.MoveToLevel(1);
        }
    }

    public void SetStoryText()
    {
        string text = string.Empty;
        textScript = storyText.GetComponent<Text>();
        // The key offsets the build index by 2, e.g. LevelToLoad 5 gives "Level3text"; when
        // LevelToLoad is the last scene in the build, "Final-text" is used instead.
        string currentLevel = "Level" + (hdoplatform.domain.AppController.Instance.LevelToLoad - 2).ToString() + "text";
        if (hdoplatform.domain.AppController.Instance.LevelToLoad + 1 < UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings)
        {
            text = LanguageController.Instance.GetString(currentLevel);
        }
        else
        {
            text = LanguageController.Instance.GetString("Final-text");
        }

        textScript.text = text;
    }

    /// <summary>
    /// Callback for timer out.
    /// </summary>
    private IEnumerator OpenLevelCoroutine()
    {
        yield return new WaitForSeconds(20f);
        Handheld.StartActivityIndicator();
        press = true;
        // Stops the pending ReadyToSkip; EndGame is started after the stop, so it keeps running.
        StopAllCoroutines();
        StartCoroutine(EndGame());
    }
    private IEnumerator ReadyToSkip()
    {
        yield return new WaitForSeconds(5f);
        readyToSkip = true;
    }

    public void PlayClick()
    {
        // Volume is reapplied from SoundVolume on every click, so later changes to the setting
        // take effect.
        GetComponent<AudioSource>().volume = hdoplatform.domain.AppController.Instance.SoundVolume;
        GetComponent<AudioSource>().Play();
    }
}
