/*
 * Pause button that hides itself after VISIBLE_MS of visibility and comes back when tapped. Hiding
 * plays the fade tweener forward and turns the sprite off once the tween finishes; showing plays
 * it in reverse or resets it at once.
 */
using UnityEngine;

public class GUITutorialPauseButton : MonoBehaviour {

	public float VISIBLE_MS;

	private UIButton button;
	private UISprite buttonSprite;
	private UITweener buttonFadeTweener;

	private float ms;
	private bool shown = true;

	public void Start() {
		button = transform.FindChild("Button").GetComponent<UIButton>();
		buttonSprite = button.GetComponent<UISprite>();
		buttonFadeTweener = button.GetComponent<UITweener>();
	}

	public void Update() {
		if (shown) {
			// The timer only counts while shown and restarts after each hide or pause press.
			ms = ms + SceneManager.DtMs;
			if (ms >= VISIBLE_MS) {
				HideButton();
				ms = 0f;
			}
		}
	}

	public void ShowButton() {
		buttonSprite.enabled = true;
		buttonFadeTweener.PlayReverse();
		shown = true;
	}
	
	public void HideButton() {
		buttonFadeTweener.PlayForward();
		shown = false;
	}

	/// <summary>
	/// A press while hidden restores the button instantly instead of fading it back, then toggles
	/// pause and restarts the visibility timer.
	/// </summary>
	public void OnPressedPause() {
		if (!shown) {
			buttonSprite.enabled = true;
			buttonFadeTweener.ResetToBeginning();
			shown = true;
		}
		
		TutorialManager.Instance.TogglePause();
		ms = 0f;
	}
	
	/// <summary>
	/// Toggles pause only when the button is hidden, snapping it back to visible at the same
	/// moment.
	/// </summary>
	public void OnPressedOverlap() {
		if (!shown) {
			buttonSprite.enabled = true;
			buttonFadeTweener.ResetToBeginning();
			shown = true;
			TutorialManager.Instance.TogglePause();
		}
	}
	
	public void OnPressedActivator() {
		if (!shown) {
			ShowButton();
		}
	}
	
	/// <summary>
	/// Turns the sprite off only if the finished tween was a hide, since shown is still false then.
	/// </summary>
	public void OnTweenFinished() {
		if (!shown) {
			buttonSprite.enabled = false;
		}
	}
}
