/*
 * Fades a stadium audio source in, holds it, then fades it out and stops it. One coroutine on a
 * singleton component does all of this, and Awake starts it silent.
 */
using System.Collections;
using UnityEngine;

public class StadiumSounds : SingletonBehaviour<StadiumSounds> 
{

    //--Variables--
    public AudioSource stadiumSounds;
    /// <summary>
    /// Both fade loops share this SmoothDamp velocity, so the fade-out starts with whatever
    /// velocity the fade-in left.
    /// </summary>
    private float vel = 0.0f;

    //--Methods--

    public StadiumSounds()
    {
    }

    void Awake()
    {
        stadiumSounds = transform.GetComponent<AudioSource>();
        stadiumSounds.volume = 0.0f;
        stadiumSounds.Stop();
    }

    public void PlayStadiumSounds()
    {
        // Stopping earlier runs lets a repeat call restart the cycle from the current volume
        // instead of overlapping fades.
        StopAllCoroutines();
        StartCoroutine(FadeStadiumSounds());
    }

    IEnumerator FadeStadiumSounds ()
    {
        float t = 0.0f;
        stadiumSounds.Play();
        // This runs about two seconds. With a two-second smooth time, volume only approaches 0.7
        // before the hold begins.
        while (t < 2.0f)
        {
            stadiumSounds.volume = Mathf.SmoothDamp(stadiumSounds.volume, 0.7f, ref vel, 2.0f);
            yield return new WaitForEndOfFrame();
            t += Time.deltaTime;
        }

        t = 0.0f;
        // The whole cycle lasts roughly 2 + 17 + 2 = 21 seconds.
        yield return new WaitForSeconds(17.0f);
        while (t < 2.0f)
        {
            stadiumSounds.volume = Mathf.SmoothDamp(stadiumSounds.volume, 0.0f, ref vel, 2.0f);
            yield return new WaitForEndOfFrame ();
            t += Time.deltaTime;
        }
        stadiumSounds.Stop();
    }
}
