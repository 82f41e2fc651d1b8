/*
 * Flashes a full-screen tinted texture when the player is hit: alpha rises from 0 to 0.3 over
 * about 0.08 seconds, then falls back to 0 over the same time. Start sizes the texture to the
 * screen and hides it.
 */
using UnityEngine;
using System.Collections;

public class HitFrame : SingletonBehaviour<HitFrame> {
	private bool fadeComplete = false;
	
	public GUITexture hitFrame;
	
	private void Start() {
		hitFrame.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		hitFrame.color = new Color(hitFrame.color.r, hitFrame.color.g, hitFrame.color.b, 0);
	}

	
	public void ShowHitFrame () {
		StartCoroutine(ShowOnHitFrame());
	}
	
	/// <summary>
	/// Waits frame by frame for the fade-in to set fadeComplete before starting the fade-out.
	/// </summary>
	private IEnumerator ShowOnHitFrame() {
		fadeComplete = false;
		StartCoroutine(Fade(0.0f, 0.3f, 0.08f, hitFrame));
		while(!fadeComplete) yield return 0;
		StartCoroutine(Fade(0.3f, 0.0f, 0.08f, hitFrame));
		fadeComplete = false;
	}
	
	private IEnumerator Fade(float start, float end, float length, GUITexture currentObject) {
        // A fade runs only if the alpha already equals start exactly; otherwise it ends at once
        // without setting fadeComplete.
        if (hitFrame.color.a == start)
        {
            // i advances by deltaTime/length each frame, so with length 0.08 it reaches 1 after
            // about 0.08 seconds.
            for (float i = 0.0f; i < 1.0f; i += Time.deltaTime * (1.0f / length))
			{
				yield return 0;
				hitFrame.color = new Color(currentObject.color.r, currentObject.color.g, currentObject.color.b, Mathf.Lerp(start, end, i));
			}
		    // The loop stops before i reaches 1, so the alpha is set to end explicitly.
		    hitFrame.color = new Color(currentObject.color.r, currentObject.color.g, currentObject.color.b, end);
            fadeComplete = true;
        }
	}
}
