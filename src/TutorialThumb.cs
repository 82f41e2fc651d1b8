/*
 * Starts the sprite and label on this object invisible, then fades them in and back out once,
 * optionally after a delay.
 */
using UnityEngine;
using System.Collections;

public class TutorialThumb : MonoBehaviour {

	//--Methods--
	void Start()
	{
	    sprite = GetComponent<UISprite>();
        label = GetComponent<UILabel>();
		StartCoroutine(SlideOut());
	}
	
	IEnumerator SlideOut()
	{
        if (sprite != null) sprite.alpha = 0.0f;
        if (label != null) label.alpha = 0.0f;

        // If the stored "gamerunno" count is above 4, both stay at alpha zero.
        if (PlayerPrefs.GetInt("gamerunno", 0) > 4) yield break;
		
		if(additionalDelay)
			yield return new WaitForSeconds(2.3f);
		
		// The sine of 0 to 180 degrees rises to 1 at 90 and falls back to 0, one step per frame,
		// 181 frames in all.
		for(int i = 0; i <= 180; i++)
		{
            if (sprite != null) sprite.alpha = Mathf.Sin(Mathf.Deg2Rad * i);
            if (label != null) label.alpha = Mathf.Sin(Mathf.Deg2Rad * i);
			yield return new WaitForEndOfFrame();
		}
	}

    public bool additionalDelay = false;
    private UISprite sprite;
    private UILabel label;
}
