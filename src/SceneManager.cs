using UnityEngine;

/// <summary>
/// Loads scenes and gives the frame timing that the scripts share.
/// </summary>
public class SceneManager
{
	private static SceneManager instance = new SceneManager();

	public static SceneManager Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// This frame's unscaled time in milliseconds, so it runs on while timeScale is 0.
	/// </summary>
	public static float DtMs
	{
		get { return Time.unscaledDeltaTime * 1000f; }
	}

	/// <summary>
	/// This frame's time over a frame at 60 frames a second: 1 at 60 fps, 2 at 30 fps.
	/// </summary>
	public static float FrameDelayRate
	{
		get { return DtMs / (1000f / 60f); }
	}

	public static float ScreenAspectRatio
	{
		get { return (float)Screen.width / Screen.height; }
	}

	public void LoadScene(string name)
	{
		Application.LoadLevel(name);
	}
}
