/*
 * Plays clips as one-shots on the AudioSource beside it. Awake publishes the instance as source
 * and needs that AudioSource already attached.
 */
using UnityEngine;

public class SourceBase : MonoBehaviour
{
    public static SourceBase source;

    public AudioClip panelSlide, panelEject, Star, MenuClick;

    AudioSource audioSource;

    private void Awake()
    {
        source = this;
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
