/*
 * Chooses and applies the enemy car's paint, which also picks the beat that plays. On enable it
 * stores an enemy index made from the paint count and the player's paint, starts the matching beat
 * and paints the body. When a GameManager exists, it also switches every child renderer to a
 * mobile unlit shader.
 */
using UnityEngine;

public class CarAddonsEnemy : MonoBehaviour 
{
    public Material[] carPaints;
    int currentCarpaint;

    public GameObject carBody;

    void OnEnable()
    {
        // This must be written before SetEpicBeat, which reads enemyCarPaint rather than its
        // argument.
        BusPaintManager.enemyCarPaint = GnatMisc.NextExcluding(GnatMisc.random, BusPaintManager.carPaints.Length, BusPaintManager.myCarPaint);
        SingletonBehaviour<EpicBeatManager>.instance.SetEpicBeat (BusPaintManager.enemyCarPaint);
        ResetAddons();
        if(GameManager.instance != null) {
            foreach(var a in transform.GetComponentsInChildren<Renderer>()) {
                a.material.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
            }
        }
    }

    public void ResetAddons() {
        SetCarPaint(BusPaintManager.enemyCarPaint);
    }

    //ZMIANA LAKIERU //CARPAINT
    public int SetCarPaint(int n)
    {
        n = GnatMisc.mod(n, BusPaintManager.carPaints.Length);
        carBody.renderer.material = BusPaintManager.carPaints[n];
        BusPaintManager.enemyCarPaint = n;
        Debug.Log("> EnemyCarPaint " + BusPaintManager.carPaints[n].name);
        currentCarpaint = n;
        return n;
    }

    public int SetCarPaintIter(bool next)
    {
        if (next)
        {
            SetCarPaint(currentCarpaint + 1);
            // If the step lands on the player's paint, it moves once more: with 4 paints, current
            // 1 and player 2, next gives 2 and then 3.
            if (currentCarpaint == BusPaintManager.myCarPaint)
            {
                SetCarPaint(currentCarpaint + 1);
            }
        }
        else
        {
            SetCarPaint(currentCarpaint - 1);
            if (currentCarpaint == BusPaintManager.myCarPaint)
            {
                SetCarPaint(currentCarpaint - 1);
            }
        }
        return currentCarpaint;
    }


}
