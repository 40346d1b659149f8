using UnityEngine;

/// <summary>
/// The options: the difficulty, by the children "Normal", "Hard" and "Easy", and the music mute, by the
/// child "Music", each saved when pressed. The chosen ones show at full alpha.
/// </summary>
public class GUIOptionsMenu : MonoBehaviour
{
	private const float UNCHOSEN_ALPHA = 0.4f;

	/// <summary>
	/// In the order of LightsPersistence.Difficulty.
	/// </summary>
	private readonly string[] DIFFICULTY_BUTTONS = new string[] { "Normal", "Hard", "Easy" };

	private UISprite[] difficultySprites;
	private UISprite musicSprite;

	public void Init()
	{
		this.difficultySprites = new UISprite[DIFFICULTY_BUTTONS.Length];
		for (int i = 0; i < DIFFICULTY_BUTTONS.Length; i++)
			this.difficultySprites[i] = this.transform.FindChild(DIFFICULTY_BUTTONS[i]).GetComponent<UISprite>();
		this.musicSprite = this.transform.FindChild("Music").GetComponent<UISprite>();
	}

	/// <summary>
	/// Shows the saved settings.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < this.difficultySprites.Length; i++)
			this.difficultySprites[i].alpha = i == LightsPersistence.Instance.Difficulty ? 1f : UNCHOSEN_ALPHA;
		this.musicSprite.alpha = (LightsPersistence.Instance.AudioMute & 0x01) == 0x01 ? UNCHOSEN_ALPHA : 1f;
	}

	public void OnPressedDifficulty(int difficulty)
	{
		AudioManager.Instance.PlaySfx("UIConfirm");
		LightsPersistence.Instance.Difficulty = difficulty;
		LightsPersistence.Instance.Save();
		this.Reset();
	}

	/// <summary>
	/// Turns the music mute over and applies it at once.
	/// </summary>
	public void OnPressedMusic()
	{
		AudioManager.Instance.PlaySfx("UIConfirm");
		LightsPersistence.Instance.AudioMute ^= 0x01;
		LightsPersistence.Instance.Save();
		AudioManager.Instance.MuteBgm((LightsPersistence.Instance.AudioMute & 0x01) == 0x01);
		this.Reset();
	}
}
