using UnityEngine;

/// <summary>
/// The music player: a press on a track plays it and shows its name on the child "TrackName".
/// </summary>
public class GUIBGMPlayer : MonoBehaviour
{
	public string[] TRACKS;
	public float STOP_FADE_MS = 500f;

	private UILabel trackName;
	private bool playing;

	public void Init()
	{
		this.trackName = this.transform.FindChild("TrackName").GetComponent<UILabel>();
		this.trackName.text = "";
	}

	public void OnPressedTrack(int index)
	{
		AudioManager.Instance.PlayBgm(TRACKS[index]);
		this.trackName.text = TRACKS[index];
		this.playing = true;
	}

	/// <summary>
	/// Stops the track it played and forgets the choice.
	/// </summary>
	public void Reset()
	{
		if (this.playing)
			AudioManager.Instance.FadeOutBgm(STOP_FADE_MS, true);
		this.playing = false;
		this.trackName.text = "";
	}
}
