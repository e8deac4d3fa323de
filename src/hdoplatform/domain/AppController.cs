/*
 * Holds the game-wide state that outlives scene loads: the instance set in Awake, the player's
 * rewards, the audio, the message dialog and the level to load. LastPlayedLevel lives in
 * PlayerPrefs rather than in a field. MoveToLevel records it and then loads the level number as a
 * build index. IgnoreClicking goes through EventSystem.current, so an EventSystem must have woken
 * first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace hdoplatform.domain
{
    /// <summary>
    /// The game's controller, kept across scenes: the level to load, the player, the sound and the message dialog.
    /// </summary>
    public class AppController : MonoBehaviour
    {
        public static AppController Instance;

        public AndroidSubPlatform subPlatform;
        public AudioManager AudioManager;
        public GameObject dialogPanel;
        public Text dialogTitleText;
        public Text dialogMessageText;
        public HdoPlayer hdoPlayer = new HdoPlayer();
        public int LevelToLoad;
        public float SoundVolume = 1f;

        public int LastPlayedLevel
        {
            get { return PlayerPrefs.GetInt("LastPlayedLevel"); }
            set { PlayerPrefs.SetInt("LastPlayedLevel", value); }
        }

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public static void IgnoreClicking(bool ignore)
        {
            EventSystem.current.enabled = !ignore;
        }

        public void DisplayDialog(string title, string message)
        {
            dialogTitleText.text = title;
            dialogMessageText.text = message;
            dialogPanel.SetActive(true);
        }

        public void MoveToLevel(int level)
        {
            LevelToLoad = level;
            // Only levels 2 and up are saved, so loading the intro (0) or the main menu (1) keeps
            // the last played level.
            if (level >= 2)
            {
                LastPlayedLevel = level;
            }

            SceneManager.LoadScene(level);
        }
    }
}
