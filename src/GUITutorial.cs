/*
 * Tutorial-scene GUI controller reached through a static singleton. It shows or hides the HUD
 * root, the pause overlay and a full-screen solid overlay by activating child objects. Init must
 * run before any show or hide call, because it resolves the Hud and SolidOverlay children and
 * initializes the overlay menus; TutorialManager.Start calls it.
 */
using UnityEngine;

public class GUITutorial : GUIBase {
	
	private GUITutorialOverlayMenus overlayMenus;
	
	private GameObject hudRoot;
	private GameObject solidOverlay;
	
	private static GUITutorial instance = null;
	public static GUITutorial Instance {
		get {
			return instance;
		}
	}
	
	public void Awake() {
		// Only the first instance to wake becomes the singleton; later ones stay alive but
		// unregistered.
		if (!instance) {
			instance = this;
		}
	}
	
	public override void Init() {
		base.Init();
		
		hudRoot = transform.FindChild("Hud").gameObject;
		solidOverlay = transform.FindChild("SolidOverlay").gameObject;
		overlayMenus = GetComponentInChildren<GUITutorialOverlayMenus>();
		overlayMenus.Init();
	}
	
	public void EnableHud() {
		hudRoot.SetActive(true);
	}
	
	public void DisableHud() {
		hudRoot.SetActive(false);
	}
	
	public void ShowGameOver() {
		DisableHud();
	}

	public void ShowStageComplete() {
		DisableHud();
	}

	/// <summary>
	/// Pause and resume swap the HUD for the pause menu, so only one of them is visible at a time.
	/// </summary>
	public void ShowPause() {
		DisableHud();
		overlayMenus.ShowPause();
	}
	
	public void HidePause() {
		EnableHud();
		overlayMenus.HidePause();
	}
	
	public void EnableSolidOverlay() {
		solidOverlay.SetActive(true);
	}
	
	public void DisableSolidOverlay() {
		solidOverlay.SetActive(false);
	}
	
}
