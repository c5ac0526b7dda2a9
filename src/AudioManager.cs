/*
 * Plays the win or click clip on one shared AudioSource, so each call replaces whatever clip was
 * playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource aud_Source;
    public AudioClip win;
    public AudioClip buttonclick;

    public void activityWin()
    {
        aud_Source.clip = win;
        aud_Source.Play();
    }
    public void buttonClick()
    {
        aud_Source.clip = buttonclick;
        aud_Source.Play();
    }
}
