/*
 * Plays the title and stage select as a player would, with taps, swipes, the escape key and button
 * clicks, then checks the loaded scene, the carousel's x position, the printed lines and the save
 * file. Each test calls Start, which writes its saved keys to a fresh prefs file and loads a
 * scene, and then uses Run so that fades and glides finish before it asserts.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Title and stage select, as a player uses them. The stage select's camera shows 72 pixels a unit.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// World distance between neighbouring cards: card n is centred when the carousel sits at x =
	/// -n * CARD_STEP, so LastPlayedStage 1 starts it at -4.75.
	/// </summary>
	private const float CARD_STEP = 4.75f;

	/// <summary>
	/// Looked up again on each read, because every Start loads the scene anew.
	/// </summary>
	private static float CarouselX { get { return Host.Find("StageSelectCarousel").transform.position.x; } }

	[Fact]
	public void TitleTapFadesToStageSelectAndBackAsksToQuit()
	{
		Start("Title");
		Run(600f);
		Assert.Contains("[audio] play Title (loop)", Output);
		Tap();
		Run(300f);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);

		Start("Title");
		Key();
		Assert.Contains("[dialog] Quit game? [Yes] [No]", Output);
		AndroidNativeDialog.Instance.Answer(true);
		Assert.True(Host.Quitted);
	}

	[Fact]
	public void SwipesStopAtTheLastUnlockedCardAndATapLoadsIt()
	{
		Start("StageSelectScene", "ClearedTutorial", 1, "ClearedStages", 2, "LastPlayedStage", 1);
		Run(600f);
		Assert.Equal(-CARD_STEP, CarouselX, 3);
		// Three swipes left would reach card 4, but with ClearedStages 2 the carousel is expected
		// to stop at card 3.
		for (int i = 0; i < 3; i++)
		{
			Swipe(900f, 500f);
			Run(400f);
		}
		Assert.Equal(-3 * CARD_STEP, CarouselX, 3);
		Swipe(500f, 900f);
		Run(400f);
		Assert.Equal(-2 * CARD_STEP, CarouselX, 3);
		Tap();
		Run(600f);
		Assert.Equal("Stage2Scene", Application.loadedLevelName);
	}

	[Fact]
	public void BeforeTheTutorialOnlyTheOpeningCardTakesATap()
	{
		Start("StageSelectScene");
		Run(600f);
		// Card 1 lies at 640 + 4.75 * 72 = 982 pixels; before the tutorial, neither this tap nor
		// the swipe may move the carousel or load a scene.
		Tap(640f + CARD_STEP * 72f, 360f);
		Swipe(900f, 500f);
		Run(600f);
		Assert.Equal(0f, CarouselX, 3);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
		Tap();
		Run(600f);
		Assert.Equal("Opening", Application.loadedLevelName);
	}

	[Fact]
	public void AfterAFirstClearTheCarouselGlidesToTheNewStage()
	{
		// Set before Start, as after a first clear of stage 3: the carousel opens on card 3 with
		// LastPlayedStage already saved as 4, then glides to card 4 and clears the flag.
		StageSelectCarousel.PendingUnlock = true;
		Start("StageSelectScene", "ClearedTutorial", 1, "ClearedStages", 3, "LastPlayedStage", 3);
		Run(100f);
		Assert.Equal(-3 * CARD_STEP, CarouselX, 3);
		Assert.Contains("LastPlayedStage\t4", File.ReadAllText(PrefsPath));
		Run(1500f);
		Assert.Equal(-4 * CARD_STEP, CarouselX, 3);
		Assert.False(StageSelectCarousel.PendingUnlock);
	}

	[Fact]
	public void CutsceneButtonsLoadTheirCutscenes()
	{
		string[] scenes = { "Opening", "Cutscene3Scene", "Ending" };
		int[] stages = { 0, 3, 11 };
		for (int i = 0; i < stages.Length; i++)
		{
			Start("StageSelectScene", "ClearedTutorial", 1, "ClearedStages", 11, "LastPlayedStage", stages[i]);
			Run(600f);
			// The cutscene button sits 3.2 units off centre, at 360 - 230.4 = 129.6 pixels, and
			// LastPlayedStage picks where it leads: 0 to the opening, 3 to the third cutscene, 11
			// to the ending.
			Tap(640f, 360f - 3.2f * 72f);
			Run(600f);
			Assert.Equal(scenes[i], Application.loadedLevelName);
			Assert.Equal(stages[i] < 11, StageSelectCarousel.CameFromCutsceneButton);
			Assert.Equal(stages[i], LightsPersistence.Instance.LastPlayedStage);
		}
	}

	[Fact]
	public void OptionsAreSavedAndTheMusicPlayerPlaysThoughMuted()
	{
		Start("StageSelectScene", "ClearedTutorial", 1, "ClearedStages", 4);
		Run(600f);
		Click("GUIStageSelect/BaseButtons/OptionsButton");
		Assert.False(Host.Find("GUIStageSelect/BaseButtons").activeSelf);
		Assert.False(Get<UIButton>("GUIStageSelect/JumpButtonList/JumpButton1").Press());
		Click("GUIStageSelect/OptionsMenu/Hard");
		Click("GUIStageSelect/OptionsMenu/Music");
		Assert.Equal(0.4f, Get<UISprite>("GUIStageSelect/OptionsMenu/Normal").alpha);
		Key();
		Assert.False(GUIStageSelect.Instance.OverlayMenuOpen);
		Assert.True(Host.Find("GUIStageSelect/BaseButtons").activeSelf);

		// Scenes.Start is called instead of Start, so the prefs file the options wrote is read
		// back rather than overwritten.
		Scenes.Start(PrefsPath, "StageSelectScene");
		Run(600f);
		Assert.Equal(1, LightsPersistence.Instance.Difficulty);
		Assert.Equal(1, LightsPersistence.Instance.AudioMute);
		AudioSource music = (AudioSource)Field(AudioManager.Instance, "bgmSource");
		Assert.True(music.mute);
		Click("GUIStageSelect/BaseButtons/BGMPlayerButton");
		Click("GUIStageSelect/BGMPlayer/Track3");
		Assert.Equal("Stage2", Get<UILabel>("GUIStageSelect/BGMPlayer/TrackName").text);
		Assert.True(music.isPlaying && !music.mute);
		Click("GUIStageSelect/BGMPlayer/Back");
		Run(600f);
		Assert.True(!music.isPlaying && music.mute);

		Click("GUIStageSelect/JumpButtonList/JumpButton3");
		Run(1500f);
		Assert.Equal(-3 * CARD_STEP, CarouselX, 3);
		Assert.Equal(Host.Find("GUIStageSelect/JumpButtonList/JumpButton3").transform.localPosition.x,
			Host.Find("GUIStageSelect/JumpButtonList/Cursor").transform.localPosition.x, 0);
		Click("GUIStageSelect/BaseButtons/GooglePlayButton");
		Assert.Contains("[social] achievements", Output);
	}
}
