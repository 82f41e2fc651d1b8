/*
 * Keeps one set of beat, cheer and boo sources alive across scenes and destroys any later copy;
 * every beat is looped and muted when it is created and after each level load, so other code
 * decides its volume.
 */
using UnityEngine;

public class BusBeatManager : SingletonBehaviour<BusBeatManager> {
public AudioSource[] busBeats;
public AudioSource cheer;
public AudioSource boo;

static bool created = false;

    void Awake() {
    boo.playOnAwake = false;
    cheer.playOnAwake = false;

        if(created) {
            DestroyImmediate(gameObject);
            return;
        }
        created = true;

        DontDestroyOnLoad(gameObject);
        foreach(var a in busBeats) {
        a.volume = 0f;
        a.loop = true;
        }
    }
    void OnLevelWasLoaded(int dupa) {
        foreach(var a in busBeats) {
            a.volume = 0f;
            a.loop = true;
        }
    }

}
