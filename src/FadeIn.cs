/*
 * Drives the crowd AudioSource: it is 0.7 at start and DoFadeIn silences it. Three seconds after a
 * level load, Update eases it back toward 0.7 with a five-second smooth time.
 */
using UnityEngine;

public class FadeIn : SingletonBehaviour<FadeIn> 
{

    AudioSource crowd;
    float vel;

    void Awake()
    {
        crowd = GetComponent<AudioSource>();
    }
    
    void Start ()
    {
        crowd.volume = 0.7f;
    }

    public void DoFadeIn()
    {
        crowd.volume = 0;
    }

    void Update() {
        if (Time.timeSinceLevelLoad > 3) {
            crowd.volume = Mathf.SmoothDamp (crowd.volume, 0.7f, ref vel, 5f);
        }
    }

}
