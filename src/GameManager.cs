/*
 * Singleton that runs a stage's state flow and coordinates the GUI, audio, background scroll and
 * saved progress. Start resets KPI values, records the stage as last played, and fades in before
 * starting the BGM. StartPlaying, GameOver and StageComplete switch the state and drive the HUD
 * and scrolling. Other scripts call IsUpdatable so that they act only in PLAYING, and pausing sets
 * Time.timeScale to zero.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
	public int STAGE_NUMBER;
	public string BGM;

	private static GameManager instance = null;
	public static GameManager Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Starts as INTRO, the first enum member, until StartPlaying is called.
	/// </summary>
	private State state;
	public State GameState { get { return state; } }
	public enum State
	{
		INTRO,
		PLAYING,
		PAUSED,
		GAME_OVER,
		STAGE_COMPLETE
	}

	public void Awake()
	{
		if(!instance)
			instance = this;
	}
	
	public void Start()
	{
		KPIValues.Reset();
		GUIGame.Instance.Init();
		
		LightsPersistence.Instance.LastPlayedStage = STAGE_NUMBER;
		LightsPersistence.Instance.Save();

		GUIGame.Instance.FadeIn( delegate()

		                        {
									AudioManager.Instance.PlayBgm(BGM, true);
								}
		                        );
	}
	
	public void Update()
	{
		// Escape toggles pause while playing or paused, and after game over it fades out to the
		// stage select scene; in INTRO and STAGE_COMPLETE it does nothing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(state == State.PLAYING)
				TogglePause();
			else if(state == State.PAUSED)
				TogglePause();
			else if(state == State.GAME_OVER)
			{
				AudioManager.Instance.PlaySfx("UIConfirm");
				GUIGame.Instance.FadeOut(delegate(){SceneManager.Instance.LoadScene("StageSelectScene");});
			}
		}
	}
	
	public void StartPlaying()
	{
		state = State.PLAYING;
		
		GUIGame.Instance.EnableHud();
		
		BgManager.Instance.IsScroll = true;
	}
	
	public void GameOver()
	{
		state = State.GAME_OVER;
		
		GUIGame.Instance.DisableHud();
		
		BgManager.Instance.IsScroll = false;
		
		// The delay is in milliseconds, so the BGM fade and progress display begin 0.3 s after
		// game over.
		StartCoroutine(wait(300.0f, delegate{AudioManager.Instance.FadeOutBgm(750, true);
											 GUIGame.Instance.ShowProgressDisplay();	} ));
	}
	
	public void StageComplete(Vector3 driftPos)
	{
		Character.Instance.SetEndDriftPosition(driftPos);
		
		state = State.STAGE_COMPLETE;
		
		GUIGame.Instance.ShowStageComplete();
		
		if(Character.Instance.CharacterState == Character.State.INVINCIBLE)
			Character.Instance.SetInvincibility(false);
		
		BgManager.Instance.IsScroll = false;
		
		// Only a stage beyond the highest cleared one saves progress and sends KPI values, and
		// below stage 11 it flags a carousel unlock; replaying an earlier stage skips all of this.
		if(STAGE_NUMBER > LightsPersistence.Instance.ClearedStages)
		{
			LightsPersistence.Instance.ClearedStages = STAGE_NUMBER;
			LightsPersistence.Instance.Save();
			
			KPIValues.ClearedStage = STAGE_NUMBER;
			KPIValues.SendValues();
			
			if(STAGE_NUMBER < 11)
				StageSelectCarousel.PendingUnlock = true;
		}
		
		AudioManager.Instance.FadeOutBgm(2250, true);
		AudioManager.Instance.PlaySfx("se_level_clear");
		GUIGame.Instance.SetFadeColor(Color.white);
		// The chain is a 2.75 s white fade-out, a solid overlay, a 0.5 s wait and a fade-in, then
		// a scene load. Stages 2 and 6 load stage select, stage 11 loads the ending, and any other
		// stage loads a cutscene built from its number, for example Cutscene3Scene for stage 3.
		GUIGame.Instance.FadeOut(2750, delegate()
		{
			GUIGame.Instance.EnableSolidOverlay();
			
			StartCoroutine(wait(500, 
			                    delegate()
								{
									GUIGame.Instance.FadeIn(delegate()
									                        {
																if ( STAGE_NUMBER == 2 || STAGE_NUMBER == 6 ) {
																	SceneManager.Instance.LoadScene("StageSelectScene");
																} else if(STAGE_NUMBER == 11) {
																	SceneManager.Instance.LoadScene("Ending");
																} else {																												
																	SceneManager.Instance.LoadScene(string.Format("Cutscene{0}Scene", STAGE_NUMBER));
																}
															}
									                        );
								}
			                    )
				 );
		});

		// The achievement checks run immediately, while the fade chain is still in progress.
		if ( LightsPersistence.Instance.IsHardMode() || STAGE_NUMBER == 11 ) {
			Achivement.Instance.StageClear ( STAGE_NUMBER );
		}

		// ノーダメ
		if ( Character.Instance.CrashCount == 0 ) {
			Achivement.Instance.NoDamage ( STAGE_NUMBER );
		}

		// 全回収
		if ( EnergyManager.Instance.IsGetAllItem() ) {
			Achivement.Instance.GetAllItem ( STAGE_NUMBER );
		}


	}

	public void TogglePause()
	{
		AudioManager.Instance.PlaySfx("UINewWindow", 0.8f);
		if(state == State.PAUSED)
		{
			AudioManager.Instance.ResumeBgm(false);
			state = State.PLAYING;
			GUIGame.Instance.HidePause();
			Time.timeScale = 1.0f;
		}
		else
		{
			AudioManager.Instance.PauseBgm();
			
			state = State.PAUSED;
			GUIGame.Instance.ShowPause();
			// A timeScale of zero also stalls WaitForSeconds in coroutines such as wait until the
			// game is unpaused.
			Time.timeScale = 0.0f;
		}
	}
	
	public bool IsUpdatable()
	{
		return (state == State.PLAYING);
	}
	
	private IEnumerator wait(float duration, System.Action onComplete)
	{
		// Converts milliseconds to seconds, so 500 becomes 0.5 s.
		yield return new WaitForSeconds(duration/1000.0f);
		
		onComplete();
	}

	public void OnApplicationPause( bool paused )
	{
		if(paused)
		{
			// When the app is backgrounded, a running game is paused without the sound effect or
			// BGM pause that TogglePause adds. On return, the BGM is paused if the state is
			// PAUSED.
			if(IsUpdatable() && state != State.PAUSED)
			{
				state = State.PAUSED;
				GUIGame.Instance.ShowPause();
				Time.timeScale = 0.0f;
			}
		}
		else if(state == State.PAUSED)
			AudioManager.Instance.PauseBgm();
	}
}
