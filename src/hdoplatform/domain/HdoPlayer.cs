/*
 * Keeps the player's rewards in PlayerPrefs: the fast-hint feature as 0 or 1, and a running count
 * of preview hints that AddPreviewHint adds to.
 */
using UnityEngine;

namespace hdoplatform.domain
{
    /// <summary>
    /// The player's rewards, kept in PlayerPrefs.
    /// </summary>
    public class HdoPlayer
    {
        public bool FeatureFastHint
        {
            get { return PlayerPrefs.GetInt("FeatureFastHint") == 1; }
            set { PlayerPrefs.SetInt("FeatureFastHint", value ? 1 : 0); }
        }

        public void AddPreviewHint(int count)
        {
            PlayerPrefs.SetInt("PreviewHints", PlayerPrefs.GetInt("PreviewHints") + count);
        }
    }
}
