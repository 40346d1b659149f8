/*
 * Tutorial scene state machine and singleton. It starts in INTRO, the enum default, moves to
 * PLAYING through StartPlaying, and to PAUSED, GAME_OVER or STAGE_COMPLETE through TogglePause,
 * GameOver and StageComplete. Other tutorial scripts poll IsUpdatable so they run only while
 * PLAYING. Start resets KPI values, saves the stage index, initializes the GUI and fades in with
 * the sea music. Game over and stage complete fade out and load the next scene through chained
 * callbacks.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {
	
	public enum State {
		INTRO,
		PLAYING,
		PAUSED,
		GAME_OVER,
		STAGE_COMPLETE
	}
	
	/// <summary>
	/// Stays INTRO until StartPlaying runs.
	/// </summary>
	private State state;
	private TutorialInstructionBubble instructionBubble;
	
	public State TutorialState {
		get {
			return state;
		}
	}
	
	private static TutorialManager instance = null;
	public static TutorialManager Instance {
		get {
			return instance;
		}
	}
	
	public void Awake() {
		if (!instance) {
			instance = this;
		}
	}
	
	public void Start() {
		KPIValues.Reset(); 
		
		// Tutorial required for Stage 1 until complete
		LightsPersistence.Instance.LastPlayedStage = 0;
		LightsPersistence.Instance.Save();
		
		instructionBubble = GameObject.Find("InstructionBubble").GetComponent<TutorialInstructionBubble>();
		
		GUITutorial.Instance.Init();
		
		GUITutorial.Instance.FadeIn(delegate {
			AudioManager.Instance.PlayBgm("Sea", true, -1f, 0f);
		});
	}

	/// <summary>
	/// Escape toggles pause during play or pause, and leaves for stage select after game over; it
	/// does nothing in INTRO or STAGE_COMPLETE.
	/// </summary>
	public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (state == State.PLAYING) {
				TogglePause();
			} else if (state == State.PAUSED) {
				TogglePause();
			} else if (state == State.GAME_OVER) {
				AudioManager.Instance.PlaySfx("UIConfirm", -1f, 1f);
				GUITutorial.Instance.FadeOut(delegate {
					SceneManager.Instance.LoadScene("StageSelectScene");
				});
			}
		}
	}

	public void StartPlaying() {
		state = State.PLAYING;
		GUITutorial.Instance.EnableHud();
		BgManager.Instance.IsScroll = true;
	}

	public void ChangeBubble(int index, bool end = false) {
		instructionBubble.ShowCheckMark(index, end);
	}
	
	public int CurrentBubbleIndex() {
		return instructionBubble.ActiveIndex;
	}

	public void GameOver() {
		state = State.GAME_OVER;
		GUITutorial.Instance.ShowGameOver();
		
		// Wait for character death fall animation
		StartCoroutine(wait(300f, delegate {
			// After the 300 ms wait, music fades over 750 ms while the screen fades over 1000 ms,
			// then this scene reloads.
			AudioManager.Instance.FadeOutBgm(750, true);
			GUITutorial.Instance.FadeOut(1000f, delegate {
				SceneManager.Instance.LoadScene(Application.loadedLevelName);
			});
		}));
	}

	public void StageComplete() {
		state = State.STAGE_COMPLETE;
		GUITutorial.Instance.ShowStageComplete();
		
		if (TutorialCharacter.Instance.CharacterState == TutorialCharacter.State.INVINCIBLE) {
			TutorialCharacter.Instance.SetInvincibility(false);
		}

		BgManager.Instance.IsScroll = false;

		// Only the first completion saves the flag, sends KPI values and requests the carousel
		// unlock; later clears just return to stage select.
		if (!LightsPersistence.Instance.ClearedTutorial) {
			LightsPersistence.Instance.ClearedTutorial = true;
			LightsPersistence.Instance.Save();
			
			KPIValues.ClearedStage = 0; // Force clear
			KPIValues.SendValues();
			
			// Signal carousel persistence on Stage SelectScene
			StageSelectCarousel.PendingUnlock = true;
		}
		
		AudioManager.Instance.FadeOutBgm(1750, true);
		
		// Fades to white over 2250 ms, then shows the solid overlay, waits 500 ms and fades back
		// in before loading stage select.
		GUITutorial.Instance.SetFadeColor(Color.white);
		GUITutorial.Instance.FadeOut(2250f, () => {
			GUITutorial.Instance.EnableSolidOverlay();
			StartCoroutine(wait(500f, delegate {
				GUITutorial.Instance.FadeIn(delegate {
					SceneManager.Instance.LoadScene("StageSelectScene");
				});
			}));
		});
	}
	
	/// <summary>
	/// Pausing sets Time.timeScale to 0, which also freezes scaled-time waits such as the wait
	/// coroutine; unpausing restores 1. Any state other than PAUSED switches to PAUSED.
	/// </summary>
	public void TogglePause() {
		AudioManager.Instance.PlaySfx("UINewWindow", 0.8f, 1f);
		if (state == State.PAUSED) {
			AudioManager.Instance.ResumeBgm(false);

			state = State.PLAYING;
			GUITutorial.Instance.HidePause();
			Time.timeScale = 1f;
		} else {
			AudioManager.Instance.PauseBgm();
			
			state = State.PAUSED;
			GUITutorial.Instance.ShowPause();
			Time.timeScale = 0f;
		}
	}
	
	public bool IsUpdatable() {
		return state == State.PLAYING;
	}
	
	public bool IsIntro() {
		return state == State.INTRO;
	}
	
	/// <summary>
	/// duration is in milliseconds; WaitForSeconds uses scaled time, so the wait stalls while
	/// timeScale is 0.
	/// </summary>
	private IEnumerator wait(float duration, System.Action onComplete) {
		yield return new WaitForSeconds(duration / 1000f);
		onComplete();
	}
	
	/// <summary>
	/// Backgrounding during play pauses like TogglePause but without the sound or the music pause.
	/// On return to a paused game, the music is paused.
	/// </summary>
	public void OnApplicationPause(bool paused) {
		if (paused) {
			if (IsUpdatable() && state != State.PAUSED) {
				state = State.PAUSED;
				GUITutorial.Instance.ShowPause();
				Time.timeScale = 0;
			}
		} else {
			if (state == State.PAUSED) {
				AudioManager.Instance.PauseBgm();
			}
		}
	}
}
