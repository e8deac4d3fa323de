using UnityEngine;

/// <summary>
/// The level's game buttons: countScope and countHint count the photo hints and hints used in this level.
/// </summary>
public class GameButtonsPanel : MonoBehaviour
{
    public static GameButtonsPanel Instance;

    public GameObject hintTimer;
    public int countScope;
    public int countHint;

    private void Awake()
    {
        Instance = this;
    }

    public void StopsHintBlockTimer()
    {
        hintTimer.SetActive(false);
    }
}
