using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] audioClips;

    /// <summary>
    /// Plays the clip of that name once, such as "buttonClick", "levelComplete" or "levelFailed".
    /// </summary>
    public void PlayAudioClip(string clipName)
    {
        foreach (AudioClip clip in audioClips)
        {
            if (clip.name == clipName)
            {
                audioSource.clip = clip;
                audioSource.Play();
            }
        }
    }
}
