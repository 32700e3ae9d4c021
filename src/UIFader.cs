using UnityEngine;
using System.Collections;

public class UIFader : MonoBehaviour {

	public CanvasGroup fadeGroup;
	public float fadeSpeed; // alpha per second

	int fadeRun; // counts the fades started, so a newer one ends the older

	/// <summary>
	/// Stops any fade of this fader and darkens the view.
	/// </summary>
	public IEnumerator InteruptAndFadeIn() {
		return fadeTo (1f);
	}

	/// <summary>
	/// Stops any fade of this fader and shows the view.
	/// </summary>
	public IEnumerator InteruptAndFadeOut() {
		return fadeTo (0f);
	}

	IEnumerator fadeTo(float alpha) {
		// The caller runs the fade on its own object, so the interruption goes by this count.
		int run = ++fadeRun;
		while (run == fadeRun && fadeGroup.alpha != alpha) {
			fadeGroup.alpha = Mathf.MoveTowards (fadeGroup.alpha, alpha, fadeSpeed * Time.deltaTime);
			yield return null;
		}
	}
}
