/*
 * Holds the pause panel, film grain and progress display children; showing pause also turns the
 * grain on, and hiding it turns the grain off.
 */
using UnityEngine;

public class GUIOverlayMenus : MonoBehaviour
{
    private GameObject pause;
    private GUIFilmGrain filmGrain;
    private GUIProgressDisplay progressDisplay;

    /// <summary>
    /// Must run before the other methods, since each one uses the children found here.
    /// </summary>
    public void Init()
    {
        this.pause = this.transform.FindChild("Pause").gameObject;
        this.filmGrain = this.transform.FindChild("FilmGrain").GetComponent<GUIFilmGrain>();
        this.progressDisplay = this.transform.FindChild("ProgressDisplay").GetComponent<GUIProgressDisplay>();
        this.progressDisplay.Init();
    }

    public void ShowPause()
    {
        this.ShowGrain();
        this.pause.SetActive(true);
    }

    public void HidePause()
    {
        this.HideGrain();
        this.pause.SetActive(false);
    }

    public void ShowProgressDisplay()
    {
        this.progressDisplay.Show();
    }

    public void ShowGrain()
    {
        this.filmGrain.gameObject.SetActive(true);
    }

    public void HideGrain()
    {
        this.filmGrain.gameObject.SetActive(false);
    }
}
