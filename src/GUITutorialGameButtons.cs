/*
 * Button handlers for the tutorial menus. Retry and stage select play a confirm sound, fade the
 * GUI out, then load the current scene or the stage select scene; resume toggles pause.
 */
using UnityEngine;

public class GUITutorialGameButtons : MonoBehaviour {
	
	public void OnPressedRetry() {
		AudioManager.Instance.PlaySfx("UIConfirm", -1f, 1f);
		GUITutorial.Instance.FadeOut(delegate {
			SceneManager.Instance.LoadScene(Application.loadedLevelName);
		});
	}
	
	public void OnPressedStageSelect() {
		AudioManager.Instance.PlaySfx("UIConfirm", -1f, 1f);
		GUITutorial.Instance.FadeOut(delegate {
			SceneManager.Instance.LoadScene("StageSelectScene");
		});
	}
	
	public void OnPressedResume() {
		TutorialManager.Instance.TogglePause();
	}
	
}
