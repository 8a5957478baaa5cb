/*
 * Plays one-shot sound effects, choosing the clip by name from an inspector-assigned array.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] soundEffects;

    // Plays the clip named e.g. "wallBounce", "normalHitBall" or "jumpSounds".
    public void PlaySoundEffect(string name)
    {
        // The first clip with a matching name plays once, then the loop stops. If no clip matches,
        // nothing plays. A null array entry throws.
        for (int i = 0; i < soundEffects.Length; i++)
        {
            if (soundEffects[i].name == name)
            {
                audioSource.PlayOneShot(soundEffects[i]);
                return;
            }
        }
    }
}
