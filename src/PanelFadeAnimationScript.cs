/*
 * Turns a raised openPanel or hidePanel flag into one Animator trigger on the next Update, then
 * clears the flag.
 */
using UnityEngine;

public class PanelFadeAnimationScript : MonoBehaviour
{
    public bool openPanel;
    public bool hidePanel;

    private void Update()
    {
        if (openPanel)
        {
            openPanel = false;
            GetComponent<Animator>().SetTrigger("openPanel");
        }

        if (hidePanel)
        {
            hidePanel = false;
            GetComponent<Animator>().SetTrigger("hidePanel");
        }
    }
}
