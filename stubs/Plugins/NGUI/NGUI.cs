// Stand-in for the NGUI widgets the HUD uses: they hold what NGUI would draw.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1f;
	public float alpha = 1f;
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public float alpha = 1f;
}
