/*
 * Title screen. Start creates the Android prefabs, calls SocialUtility's Auth and fades the title
 * in, then plays the title music. After that, the first press fades music and screen out over 250
 * ms and loads the stage select scene, and Escape asks whether to quit.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	public GameObject HOCKEYAPP_PREFAB_IOS;
	public GameObject HOCKEYAPP_PREFAB_ANDROID;
	public GameObject ANDROID_NATIVE_DIALOG_PREFAB;

	private bool controllable = false;

	public void Start()
	{
		Instantiate(HOCKEYAPP_PREFAB_ANDROID);
		
		GameObject nativeDialog = (GameObject)Instantiate(ANDROID_NATIVE_DIALOG_PREFAB);
		nativeDialog.name = "AndroidNativeDialog";

		SocialUtility.Instance.Auth(true);
		GUITitle.Instance.Init();
		GUITitle.Instance.FadeIn(delegate
		{
			AudioManager.Instance.PlayBgm("Title");
			GUITitle.Instance.SetFadeColor(Color.black);
		});
		this.controllable = true;
	}

	public void Update()
	{
		if (this.controllable)
		{
			if (TouchManager.Instance.TouchHandlers[0].Pressed)
			{
				// Cleared at once, so more presses during the fade can't start it again.
				this.controllable = false;
				AudioManager.Instance.FadeOutBgm(250, true);
				AudioManager.Instance.PlaySfx("UISceneChange");
				GUITitle.Instance.FadeOut(250, delegate
				{
					SceneManager.Instance.LoadScene("StageSelectScene");
				});
			}
			else if (Input.GetKeyDown(KeyCode.Escape))
			{
				AndroidNativeDialog.Instance.ShowDialogWindow("Quit game?", "Yes", "No", delegate 
				{
					Application.Quit();
				}, delegate
				{
					
				});
			}
		}
	}
}
