/*
 * Checks the tutorial scene, the text table and the level editor by driving scenes through the
 * GameTest base. Each scene test loads a scene with Start, advances it with Run and feeds it input
 * through Tap, Touch, Click and Key. It then checks singleton state, objects found through Host,
 * the saved prefs file or the Output log.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The tutorial, the text it shows and the level editor.</summary>
public class TutorialTests : GameTest
{
	/// <summary>
	/// Read again on each use, so each assertion sees the index at that moment; the tests expect -1
	/// once the current bubble's step is done.
	/// </summary>
	private static int Bubble { get { return TutorialManager.Instance.CurrentBubbleIndex(); } }

	[Fact]
	public void MovingAndDivingTickTheBubblesAndTheEndClearsTheTutorialOnce()
	{
		Start("TutorialScene");
		Run(600f);
		Assert.Equal(0, Bubble);
		Tap();
		Assert.Equal(TutorialManager.State.PLAYING, TutorialManager.Instance.TutorialState);

		// A short drag across the screen is the move step; the dive step below uses a longer third
		// argument, 400 against 50.
		Touch(640f, 360f, 50f);
		Touch(800f, 360f, 50f);
		Assert.Equal(-1, Bubble);
		Assert.True(Host.Find("InstructionBubble/Bubble0/CheckMark").activeSelf);
		Host.Release(0);
		Run(1100f);
		Assert.Equal(1, Bubble);
		Touch(640f, 360f, 400f);
		Host.Release(0);
		Run(1100f);
		Assert.Equal(-1, Bubble);
		Assert.False(Host.Find("InstructionBubble/Bubble1").activeSelf);

		Run(45000f);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
		Assert.True(LightsPersistence.Instance.ClearedTutorial);
		// The flag must also reach the prefs file, stored as the key, a tab and 1.
		Assert.Contains("ClearedTutorial\t1", File.ReadAllText(PrefsPath));
		Run(1500f);
		Assert.Equal(-4.75f, Host.Find("StageSelectCarousel").transform.position.x, 3);
	}

	[Fact]
	public void AnObstacleCostsEnergyOnceAndAFallReloadsTheTutorialOrEscapeLeavesIt()
	{
		Start("TutorialScene");
		Run(600f);
		Tap();
		GameObject rock = new GameObject("Rock");
		rock.layer = Scenes.OBSTACLE;
		rock.transform.position = TutorialCharacter.Instance.transform.position;
		rock.AddComponent<BoxCollider2D>();
		Run(100f);
		// Energy is checked twice, here and after the invincible phase, so a rock that stays in
		// place is charged only once.
		Assert.Equal(80f, TutorialEnergyManager.Instance.Energy);
		Assert.Equal(TutorialCharacter.State.HIT, TutorialCharacter.Instance.CharacterState);
		Run(600f);
		Assert.Equal(TutorialCharacter.State.INVINCIBLE, TutorialCharacter.Instance.CharacterState);
		Assert.Equal(80f, TutorialEnergyManager.Instance.Energy);
		Object.Destroy(rock);
		Run(1600f);

		// Taking the remaining 80 empties the energy, which starts the fall and then the game
		// over.
		TutorialEnergyManager.Instance.DecrementEnergy(80f);
		Run(1100f);
		Assert.Equal(TutorialCharacter.State.FALLING, TutorialCharacter.Instance.CharacterState);
		Run(1000f);
		Assert.Equal(TutorialManager.State.GAME_OVER, TutorialManager.Instance.TutorialState);
		Run(1500f);
		// Split gives one more piece than there are matches, so 2 means the first load plus one
		// reload.
		Assert.Equal(2, Output.Split("[scene] TutorialScene").Length - 1);
		Assert.False(LightsPersistence.Instance.ClearedTutorial);

		Tap();
		TutorialCharacter.Instance.Fall();
		Run(1000f);
		Key();
		Run(600f);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void ThePauseButtonFadesAfterItsTimeAndComesBackOnAPress()
	{
		Start("TutorialScene");
		Run(600f);
		Tap();
		UISprite button = Get<UISprite>("GUITutorial/Hud/PauseButton/Button");
		// After 3600 of play with no press, the button is disabled; the Activator restores it at
		// full alpha.
		Run(3600f);
		Assert.False(button.enabled);
		Click("GUITutorial/Hud/PauseButton/Activator");
		Run(600f);
		Assert.True(button.enabled);
		Assert.Equal(1f, button.alpha);
		Click("GUITutorial/Hud/PauseButton/Button");
		Assert.Equal(TutorialManager.State.PAUSED, TutorialManager.Instance.TutorialState);
		Key();
		Assert.Equal(TutorialManager.State.PLAYING, TutorialManager.Instance.TutorialState);
	}

	[Fact]
	public void TextLoaderGivesATextByKeyAndThrowsForAMissingOne()
	{
		Assert.Equal("長押しでダイブ！風に乗ってまた浮かぶよ", TextLoader.GetText("TUTORIAL_DIVE"));
		// A missing key throws instead of giving a default text.
		Assert.Throws<KeyNotFoundException>(() => TextLoader.GetText("NO_SUCH_KEY"));
	}

	[Fact]
	public void ChangeEditTypeHidesAndShowsTheStage()
	{
		Start("LevelEditScene");
		Run(100f);
		LevelEditManager editor = LevelEditManager.Instance;
		// The first call leaves the stage hidden with width 25; switching the type to Stage shows
		// it again with width 0.
		editor.ChangeEditType();
		Assert.False(Host.Find("Stage/Wave1").activeSelf);
		Assert.Equal(25f, editor.width);
		editor.type = LevelEditManager.EditType.Stage;
		editor.ChangeEditType();
		Assert.True(Host.Find("Stage/Wave1").activeSelf);
		Assert.Equal(0f, editor.width);
		Assert.False(Host.Find("StageTemplate").activeSelf);
		BgManager.Instance.IsScroll = true;
		Run(1000f);
		Assert.Equal(12f, Host.Find("WaveTemplate").transform.position.x, 1);
	}
}
