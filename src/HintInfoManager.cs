/*
 * Shows a two-step hint tutorial once per install. When the PlayerPrefs flag is absent, Start
 * launches a coroutine that waits until the prescene canvas and zoom info panel are gone, pauses 2
 * s, records the flag, and opens the photo hint panel if countScope is 0; otherwise it goes
 * straight to the hint panel check. Update then notices the photo panel being deactivated and, 6 s
 * later, opens the hint panel if countHint is 0. Each panel it opens blocks clicking until
 * CloseTab releases it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HintInfoManager : MonoBehaviour
{
    public GameObject PhotoHintInfo;
    public GameObject HintInfo;
    public GameObject BlockToRemove;
    public GameObject BlockToActivate;

    private bool isPhotoHintInfoEnabled;
    private bool isHintInfoEnabled;
    private bool readyToStart;

    private void Start()
    {
        if (!PlayerPrefs.HasKey("HintInfoPanelShown"))
        {
            StartCoroutine(ShowPhotoHintInfo());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // Polled every frame until both objects are absent; once set, readyToStart is never
        // cleared.
        if (!readyToStart)
        {
            if (GameObject.Find("PresceneScriptCanvas") == null && GameObject.Find("ZoomInfoPanel") == null)
            {
                readyToStart = true;
            }
        }

        // isHintInfoEnabled is set as soon as ShowHintInfo starts, so this starts that coroutine
        // only once, after PhotoHintInfo has been deactivated.
        if (isPhotoHintInfoEnabled && !isHintInfoEnabled)
        {
            if (!PhotoHintInfo.activeInHierarchy)
            {
                StartCoroutine(ShowHintInfo());
            }
        }
    }

    public void CloseTabHelper(GameObject tab, float time)
    {
        // Cancels every coroutine on this component, including a pending ShowHintInfo wait, before
        // scheduling the close.
        StopAllCoroutines();
        StartCoroutine(CloseTab(tab, time));
    }

    private IEnumerator ShowPhotoHintInfo()
    {
        while (!readyToStart)
        {
            yield return null;
        }

        yield return new WaitForSeconds(2f);
        // The flag is written before either panel decides whether to show, so the tutorial is not
        // offered again even when both counts are nonzero and nothing appears.
        PlayerPrefs.SetInt("HintInfoPanelShown", 1);

        if (GameButtonsPanel.Instance.countScope == 0)
        {
            hdoplatform.domain.AppController.IgnoreClicking(true);
            PhotoHintInfo.SetActive(true);
            PhotoHintInfo.GetComponentInChildren<PanelFadeAnimationScript>().openPanel = true;
            isPhotoHintInfoEnabled = true;
        }
        else
        {
            TryToShowHintInfo();
        }
    }

    private IEnumerator ShowHintInfo()
    {
        isHintInfoEnabled = true;
        yield return new WaitForSeconds(6f);
        TryToShowHintInfo();
    }

    private void TryToShowHintInfo()
    {
        if (GameButtonsPanel.Instance.countHint == 0)
        {
            hdoplatform.domain.AppController.IgnoreClicking(true);
            HintInfo.SetActive(true);
            HintInfo.GetComponentInChildren<PanelFadeAnimationScript>().openPanel = true;

            if (GameObject.Find("timer") != null)
            {
                GameButtonsPanel.Instance.StopsHintBlockTimer();
                GameButtonsPanel.Instance.StopAllCoroutines();
            }
        }
    }

    private IEnumerator CloseTab(GameObject tab, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        tab.GetComponentInChildren<PanelFadeAnimationScript>().hidePanel = true;
        yield return new WaitForSeconds(1f);
        hdoplatform.domain.AppController.IgnoreClicking(false);
        tab.SetActive(false);
    }
}
