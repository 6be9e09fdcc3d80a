using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades i_fade's alpha; each frame reads the current alpha, so a color set in between is kept. A fade
/// that starts ends the one before it.
/// </summary>
public class UI_Fade : MonoBehaviour {
	public Image i_fade;
	int fade_num;

	public void Init () {
		StartCoroutine (FadeIn (0.5f));
	}

	public IEnumerator FadeOut (float time) {
		return Fade (1f, time);
	}

	public IEnumerator FadeIn (float time) {
		return Fade (0f, time);
	}

	//time が 0 ならすぐに
	IEnumerator Fade (float alpha, float time) {
		int num = ++fade_num;
		while (num == fade_num && i_fade.color.a != alpha) {
			Color color = i_fade.color;
			float step = time > 0f ? Time.deltaTime / time : 1f;
			color.a = color.a < alpha ? System.Math.Min (color.a + step, alpha) : System.Math.Max (color.a - step, alpha);
			i_fade.color = color;
			yield return null;
		}
	}
}
