/*
 * Steps through the keypoint objects in a coroutine, showing one at a time for keypointSeconds
 * each. Once the last one's time is up, it tells the LoadSceneAnimationController that Start found
 * on this object or above it. NextKeypoint restarts the coroutine, so the next keypoint shows at
 * once. With three keypoints of 3 s and no taps, they appear at 0, 3 and 6 s, and the element ends
 * at 9 s.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// One story element of a prescene: its keypoints are shown one after another.
/// </summary>
public class LoadscreenImageAndTextManager : MonoBehaviour
{
    public GameObject[] keypoints;
    public float keypointSeconds = 3f;
    public bool isEnded;

    private LoadSceneAnimationController controller;
    /// <summary>
    /// -1 means no keypoint is shown yet, so the first pass hides nothing.
    /// </summary>
    private int currentKeypoint = -1;

    private void Start()
    {
        controller = GetComponentInParent<LoadSceneAnimationController>();
        controller.activeElements.Add(gameObject);
    }

    public void StartAnimationCoroutine()
    {
        StartCoroutine(AnimationCoroutine());
    }

    public void NextKeypoint()
    {
        if (!isEnded)
        {
            StopAllCoroutines();
            StartCoroutine(AnimationCoroutine());
        }
    }

    private IEnumerator AnimationCoroutine()
    {
        while (currentKeypoint + 1 < keypoints.Length)
        {
            if (currentKeypoint >= 0)
            {
                keypoints[currentKeypoint].SetActive(false);
            }

            currentKeypoint++;
            keypoints[currentKeypoint].SetActive(true);
            yield return new WaitForSeconds(keypointSeconds);
        }

        isEnded = true;
        controller.CheckForEndOfAllAnimations();
    }
}
