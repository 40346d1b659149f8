/*
 * Runs the stage select screen's overlay UI. Init must run before any other call, because it finds
 * and initialises the jump button list, options menu, BGM player, film grain and base buttons
 * among the children. The options menu and BGM player open as modal overlays: they hide the base
 * buttons, disable the jump list and darken the film grain. Other scripts poll the open flags
 * through OverlayMenuOpen to ignore input while an overlay is up. The first instance to wake
 * becomes the static Instance.
 */
using UnityEngine;

public class GUIStageSelect : GUIBase {
	private GUIJumpButtonList jumpButtonList;
	private GUIOptionsMenu optionsMenu;
	private GUIBGMPlayer bgmPlayer;
	private GUIFilmGrain filmGrain;
	private GameObject baseButtons;

	private bool optionsMenuOpen = false;
	private bool bgmPlayerOpen = false;

	private static GUIStageSelect instance;

	public bool OptionsMenuOpen {get {return optionsMenuOpen;}}
	public bool BgmPlayerOpen {get {return bgmPlayerOpen;}}
	public bool OverlayMenuOpen {get {return optionsMenuOpen || bgmPlayerOpen;}}

	public static GUIStageSelect Instance
	{
		get
		{
			return instance;
		}
	}

	public void Awake()
	{
		// Only the first instance is kept; later ones leave Instance pointing at the first.
		if (!instance) 
		{
			instance = this;
		}
	}
	
	public void Init(int unlockedStages, int startingIndex)
	{
		base.Init();
		
		this.jumpButtonList = base.GetComponentInChildren<GUIJumpButtonList>();
		this.jumpButtonList.Init(unlockedStages, startingIndex);

		this.optionsMenu = base.transform.FindChild("OptionsMenu").GetComponent<GUIOptionsMenu>();
		this.optionsMenu.Init();

		this.bgmPlayer = base.transform.FindChild("BGMPlayer").GetComponent<GUIBGMPlayer>();
		this.bgmPlayer.Init();

		this.filmGrain = base.GetComponentInChildren<GUIFilmGrain>();

		this.baseButtons = base.transform.FindChild("BaseButtons").gameObject;
		this.baseButtons.transform.FindChild("GooglePlayButton").gameObject.SetActive(true);
	}

	public void SetJumpButtonFocus(int index, bool focused)
	{
		this.jumpButtonList.SetButtonFocus(index, focused);
	}
	
	public void ShowOptionsMenu()
	{
		AudioManager.Instance.PlaySfx("UINewWindow", 0.8f);
		this.baseButtons.SetActive(false);
		this.jumpButtonList.SetEnabled(false);
		// ShowBGMPlayer uses the same darker colour and depth, and both Hide methods put back
		// white and depth 0.
		this.filmGrain.SetColor(new Color(0.2f, 0.2f, 0.2f));
		this.filmGrain.SetDepth(19);

		this.optionsMenu.gameObject.SetActive(true);
		this.optionsMenu.Reset();

		this.optionsMenuOpen = true;
	}
	
	public void HideOptionsMenu()
	{
		AudioManager.Instance.PlaySfx("UINewWindow", 0.8f);
		this.baseButtons.SetActive(true);
		this.jumpButtonList.SetEnabled(true);
		this.filmGrain.SetColor(Color.white);
		this.filmGrain.SetDepth(0);

		this.optionsMenu.gameObject.SetActive(false);

		this.optionsMenuOpen = false;
	}

	public void ShowBGMPlayer()
	{
		AudioManager.Instance.PlaySfx("UINewWindow", 0.8f);
		this.baseButtons.SetActive(false);
		this.jumpButtonList.SetEnabled(false);
		this.filmGrain.SetColor(new Color(0.2f, 0.2f, 0.2f));
		this.filmGrain.SetDepth(19);

		this.bgmPlayer.gameObject.SetActive(true);

		bgmPlayerOpen = true;

		// Music is unmuted while the player is open, whatever the saved mute setting.
		AudioManager.Instance.MuteBgm(false);
	}

	public void HideBGMPlayer()
	{
		AudioManager.Instance.PlaySfx("UINewWindow", 0.8f);
		this.baseButtons.SetActive(true);
		this.jumpButtonList.SetEnabled(true);
		this.filmGrain.SetColor(Color.white);
		this.filmGrain.SetDepth(0);
		
		this.bgmPlayer.Reset();
		this.bgmPlayer.gameObject.SetActive(false);
		
		this.bgmPlayerOpen = false;

		// Restores the saved setting, where bit 0x01 of AudioMute decides the BGM mute. For
		// example, a value of 3 mutes the music and 2 does not.
		int audioMute = LightsPersistence.Instance.AudioMute;
		AudioManager.Instance.MuteBgm((audioMute & 0x01) == 0x01);
	}

	public void ShowAchievement()
	{
		SocialUtility.Instance.ShowAchievementUI();
	}
}
