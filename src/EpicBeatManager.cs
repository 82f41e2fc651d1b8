/*
 * Plays the beat picked by the stored enemy paint index and sets its volume from how close the
 * player is to the coin truck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EpicBeatManager : SingletonBehaviour<EpicBeatManager> 
{
    AudioSource epicBeat;
    float distance;

    IEnumerator Start() 
    {

    yield return new WaitForEndOfFrame();

    }

    public void SetEpicBeat(int n)
    {
        // Stops any earlier beat first, so only one plays.
        if (epicBeat != null)
        {
            epicBeat.Stop();
        }
        epicBeat = BusBeatManager.instance.busBeats[BusPaintManager.enemyCarPaint];
        Debug.Log("> Playing beat " + BusBeatManager.instance.busBeats[BusPaintManager.enemyCarPaint].name);
        epicBeat.Play();
    }

    public void StopEpicBeat()
    {
        epicBeat.Stop();
    }

    void Update() 
    {
        if (GameManager.instance.coinTruckBehaviour != null && epicBeat != null) {
            distance = Vector3.Distance(GameManager.instance.playerTransform.position, GameManager.instance.coinTruckBehaviour.transform.position );
            // The volume is 1 at distance 0, 0.5 at 7.5 and 0 from 15 on.
            epicBeat.volume = Mathf.Clamp01(Mathf.InverseLerp(15,0,distance));
        }
    }
}
