using UnityEngine;

/// <summary>
/// The saved progress and settings, read from PlayerPrefs when first used and written by Save. Made on
/// first use and kept across scene loads.
/// </summary>
public class LightsPersistence : MonoBehaviour
{
	/// <summary>
	/// The last stage, the one that ends the game.
	/// </summary>
	private const int LAST_STAGE = 11;

	public int LastPlayedStage;
	public int ClearedStages;
	public bool ClearedTutorial;
	/// <summary>
	/// 0 normal, 1 hard, 2 easy.
	/// </summary>
	public int Difficulty;
	/// <summary>
	/// Bit 0x01 mutes the music.
	/// </summary>
	public int AudioMute;

	private static LightsPersistence instance;

	public static LightsPersistence Instance
	{
		get
		{
			if (!instance)
				new GameObject("LightsPersistence").AddComponent<LightsPersistence>();
			return instance;
		}
	}

	public void Awake()
	{
		if (!instance)
			instance = this;
		DontDestroyOnLoad(gameObject);

		LastPlayedStage = PlayerPrefs.GetInt("LastPlayedStage", 0);
		ClearedStages = PlayerPrefs.GetInt("ClearedStages", 0);
		ClearedTutorial = PlayerPrefs.GetInt("ClearedTutorial", 0) == 1;
		Difficulty = PlayerPrefs.GetInt("Difficulty", 0);
		AudioMute = PlayerPrefs.GetInt("AudioMute", 0);
	}

	public void Save()
	{
		PlayerPrefs.SetInt("LastPlayedStage", LastPlayedStage);
		PlayerPrefs.SetInt("ClearedStages", ClearedStages);
		PlayerPrefs.SetInt("ClearedTutorial", ClearedTutorial ? 1 : 0);
		PlayerPrefs.SetInt("Difficulty", Difficulty);
		PlayerPrefs.SetInt("AudioMute", AudioMute);
		PlayerPrefs.Save();
	}

	public bool IsHardMode()
	{
		return Difficulty == 1;
	}

	public bool AllCleared()
	{
		return ClearedStages >= LAST_STAGE;
	}
}
