/*
 * Holds the Pause child of the overlay and shows or hides it; Init must run before either call.
 */
using UnityEngine;

public class GUITutorialOverlayMenus : MonoBehaviour {
	
	private GameObject pause;
	
	public void Init() {
		pause = transform.FindChild("Pause").gameObject;
	}
	
	public void ShowPause() {
		pause.SetActive(true);
	}
	
	public void HidePause() {
		pause.SetActive(false);
	}
	
}
