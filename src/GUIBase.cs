using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the scene interfaces. Init finds the full-screen fade widget, a child named "Fade"; a fade
/// runs on scaled time and calls its callback, which may be null, once at the end.
/// </summary>
public class GUIBase : MonoBehaviour
{
	public float FADE_MS = 500f;

	private UIWidget fade;

	public virtual void Init()
	{
		this.fade = this.transform.FindChild("Fade").GetComponent<UIWidget>();
	}

	public void FadeIn(System.Action onComplete)
	{
		StartCoroutine(fadeCoroutine(1f, 0f, FADE_MS, onComplete));
	}

	public void FadeOut(System.Action onComplete)
	{
		FadeOut(FADE_MS, onComplete);
	}

	public void FadeOut(float ms, System.Action onComplete)
	{
		StartCoroutine(fadeCoroutine(0f, 1f, ms, onComplete));
	}

	/// <summary>
	/// Changes the colour the fade shows, keeping its current alpha.
	/// </summary>
	public void SetFadeColor(Color color)
	{
		color.a = this.fade.alpha;
		this.fade.color = color;
	}

	private IEnumerator fadeCoroutine(float from, float to, float ms, System.Action onComplete)
	{
		float t = 0f;
		this.fade.alpha = from;
		while (t < 1f)
		{
			yield return null;
			t += Time.deltaTime * 1000f / ms;
			this.fade.alpha = Mathf.Lerp(from, to, t);
		}

		if (onComplete != null)
			onComplete();
	}
}
