/*
 * Game-screen UI reached through a static instance; it switches the HUD and a solid overlay on and
 * off and forwards pause and progress display calls to the overlay menus. Init must run before the
 * other methods, since it finds the Hud and SolidOverlay children and initialises the overlay
 * menus.
 */
using UnityEngine;

public class GUIGame : GUIBase
{
    private GUIOverlayMenus overlayMenus;

    private GameObject hudRoot;
    private GameObject solidOverlay;

    private static GUIGame instance;
    
    public static GUIGame Instance
    {
        get { return instance; }
    }
	
    public void Awake()
    {
        // The first instance to wake keeps the static slot; later ones leave it unchanged.
        if (!instance)
            instance = this;
    }

    public override void Init()
    {
        base.Init();
        this.hudRoot = this.transform.FindChild("Hud").gameObject;
        this.solidOverlay = this.transform.FindChild("SolidOverlay").gameObject;
        this.overlayMenus = this.GetComponentInChildren<GUIOverlayMenus>();
        this.overlayMenus.Init();
    }

    public void EnableHud()
    {
        this.hudRoot.SetActive(true);
    }

    public void DisableHud()
    {
        this.hudRoot.SetActive(false);
    }

    public void ShowGameOver()
    {
        this.DisableHud();
    }

    public void ShowStageComplete()
    {
        this.DisableHud();
    }

    public void ShowPause()
    {
        this.DisableHud();
        this.overlayMenus.ShowPause();
    }

    public void HidePause()
    {
        this.EnableHud();
        this.overlayMenus.HidePause();
    }

    public void ShowProgressDisplay()
    {
        this.overlayMenus.ShowProgressDisplay();
    }

    public void EnableSolidOverlay()
    {
        this.solidOverlay.SetActive(true);
    }

    public void DisableSolidOverlay()
    {
        this.solidOverlay.SetActive(false);
    }
}
