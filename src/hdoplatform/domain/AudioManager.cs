/*
 * Fades an AudioSource in to full volume or out to silence over a number of seconds, after a
 * delay, as a coroutine on this component. A fade-in restarts the source from silence, and a
 * fade-out stops it once it is silent.
 */
using System.Collections;
using UnityEngine;

namespace hdoplatform.domain
{
    public class AudioManager : MonoBehaviour
    {
        public AudioSource BackgroundSource;
        public AudioSource MenuSource;

        public void fadeIn(AudioSource source, float seconds, float delay)
        {
            StartCoroutine(Fade(source, 1f, seconds, delay));
        }

        public void fadeOut(AudioSource source, float seconds, float delay)
        {
            StartCoroutine(Fade(source, 0f, seconds, delay));
        }

        private IEnumerator Fade(AudioSource source, float volume, float seconds, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (volume > 0f)
            {
                source.volume = 0f;
                source.Play();
            }

            float from = source.volume;
            for (float time = 0f; time < seconds; time += Time.deltaTime)
            {
                // The fade is linear: from 1 to 0 over 1 s, the volume is 0.5 after 0.5 s. The
                // line after the loop sets the exact target.
                source.volume = from + (volume - from) * time / seconds;
                yield return null;
            }

            source.volume = volume;
            if (volume == 0f)
            {
                source.Stop();
            }
        }
    }
}
