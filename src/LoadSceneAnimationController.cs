/*
 * Drives a load screen made of LoadscreenImageAndTextManager elements and decides what happens
 * when they all finish. Awake empties activeElements, so elements must be added at runtime, and
 * starts a gate that blocks clicking after 0.05 s and allows skipping 2 s later. A Fire1 press or
 * moveNext then advances every element to its next keypoint. When CheckForEndOfAllAnimations finds
 * every element ended, it either moves to a level or hides the screen, depending on the active
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadSceneAnimationController : MonoBehaviour
{
    public GameObject activityIndicator;
    public List<GameObject> activeElements;

    public bool moveNext;
    public bool isAnimationEnded;

    private bool isSkipable;

    private void Awake()
    {
        activeElements = new List<GameObject>();
        StartCoroutine(MakeSkipable());
    }

    public void StartAllAnimations()
    {
        foreach (var el in activeElements)
        {
            el.GetComponent<LoadscreenImageAndTextManager>().StartAnimationCoroutine();
        }
    }

    private void Update()
    {
        // A moveNext set before skipping is allowed stays true, since only the skip branch clears
        // it, and fires on the first frame after isSkipable becomes true.
        if (Input.GetButtonDown("Fire1") || moveNext)
        {
            if (isSkipable)
            {
                Debug.Log("We move to next screen");
                moveNext = false;
                foreach (var el in activeElements)
                {
                    el.GetComponent<LoadscreenImageAndTextManager>().NextKeypoint();
                }
            }
        }
    }

    public void CheckForEndOfAllAnimations()
    {
        // The product stays 1 only if every element reports isEnded; a single unfinished element
        // makes it 0. An empty list also yields 1.
        int lastResult = 1;
        foreach (var el in activeElements)
        {
            lastResult *= el.GetComponent<LoadscreenImageAndTextManager>().isEnded ? 1 : 0;
        }
        if (lastResult == 1)
        {
            StartCoroutine(OpenLevelOrHidePrescriptCoroutine());
        }
    }

    private IEnumerator MakeSkipable()
    {
        yield return new WaitForSeconds(0.05f);
        hdoplatform.domain.AppController.IgnoreClicking(true);
        yield return new WaitForSeconds(2f);
        isSkipable = true;
    }

    private IEnumerator OpenLevelCoroutine()
    {
        activityIndicator.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        if (hdoplatform.domain.AppController.Instance.LevelToLoad != UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(hdoplatform.domain.AppController.Instance.LevelToLoad);
        }
        else if (hdoplatform.domain.AppController.Instance.LevelToLoad == UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex)
        {
            hdoplatform.domain.AppController.Instance.AudioManager.fadeOut(hdoplatform.domain.AppController.Instance.AudioManager.BackgroundSource, 1f, 0f);
            hdoplatform.domain.AppController.Instance.AudioManager.fadeIn(hdoplatform.domain.AppController.Instance.AudioManager.MenuSource, 2f, 0f);
            hdoplatform.domain.AppController.Instance.MoveToLevel(1);
        }
    }

    private IEnumerator OpenLevelOrHidePrescriptCoroutine()
    {
        // This public flag is marked before the one-frame wait below, which runs after
        // ZoomInfoManager has been told to wait before setup.
        isAnimationEnded = true;
        if (GameObject.Find("ZoomInfoPanel") != null)
        {
            GameObject.Find("ZoomInfoPanel").GetComponent<ZoomInfoManager>().waitBeforeSetup = true;
        }
        yield return null;

        // From scene 0, the saved LastPlayedLevel is raised to at least 2 before moving there,
        // e.g. a stored 0 loads scene 2.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
        {
            if (hdoplatform.domain.AppController.Instance.LastPlayedLevel < 2)
            {
                hdoplatform.domain.AppController.Instance.LastPlayedLevel = 2;
            }

            hdoplatform.domain.AppController.Instance.MoveToLevel(hdoplatform.domain.AppController.Instance.LastPlayedLevel);
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1 == UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings)
        {
            // In the last scene of the build, background audio is faded out and menu audio faded
            // in before moving to level 1.
            hdoplatform.domain.AppController.Instance.AudioManager.fadeOut(hdoplatform.domain.AppController.Instance.AudioManager.BackgroundSource, 1f, 0f);
            hdoplatform.domain.AppController.Instance.AudioManager.fadeIn(hdoplatform.domain.AppController.Instance.AudioManager.MenuSource, 2f, 0f);
            hdoplatform.domain.AppController.Instance.MoveToLevel(1);
        }
        else
        {
            // In any other scene, the screen is hidden by deactivating its parent, and clicking is
            // unblocked again.
            hdoplatform.domain.AppController.IgnoreClicking(false);
            gameObject.transform.parent.gameObject.SetActive(false);
        }
    }
}
