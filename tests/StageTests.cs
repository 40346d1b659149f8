/*
 * Plays stage scenes as a player would and checks the game state, energy, saved values, reported
 * achievements and the scene loaded next. Play loads Stage1 with saved values, waits 600 ms for
 * the intro and taps to begin. Tests then lay obstacles with Rock or spawn feathers, and several
 * set the energy loss fields to zero so that only the waves decide how play ends.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A stage, as a player plays it.</summary>
public class StageTests : GameTest
{
	private void Play(params object[] saved)
	{
		Start("Stage1Scene", saved);
		Run(600f);
		Tap();
	}

	/// <summary>An obstacle laid on the hanger.</summary>
	private static GameObject Rock()
	{
		GameObject rock = new GameObject("Rock");
		rock.layer = Scenes.OBSTACLE;
		// Placed on the hanger so that the next physics step finds the overlap and sends the
		// trigger messages.
		rock.transform.position = Hanger.Instance.transform.position;
		rock.AddComponent<BoxCollider2D>();
		return rock;
	}

	[Fact]
	public void EscapeWaitsForPlayThenPausesAndResumes()
	{
		Start("Stage1Scene");
		Run(600f);
		// Escape during the intro is expected to do nothing; the tap then starts play, shows the
		// HUD and starts the scrolling.
		Key();
		Assert.Equal(GameManager.State.INTRO, GameManager.Instance.GameState);
		Tap();
		Assert.Equal(GameManager.State.PLAYING, GameManager.Instance.GameState);
		Assert.True(Host.Find("GUIGame/Hud").activeSelf && BgManager.Instance.IsScroll);

		Key();
		Assert.Equal(GameManager.State.PAUSED, GameManager.Instance.GameState);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Host.Find("GUIGame/OverlayMenus/Pause").activeSelf && !Host.Find("GUIGame/Hud").activeSelf);
		Assert.Contains("[audio] pause Stage1", Output);
		Key();
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("[audio] resume Stage1", Output);

		Host.ApplicationPause(true);
		Assert.Equal(GameManager.State.PAUSED, GameManager.Instance.GameState);
		Assert.Equal(0f, Time.timeScale);
		Click("GUIGame/OverlayMenus/Pause/ResumeButton");
		Assert.Equal(GameManager.State.PLAYING, GameManager.Instance.GameState);
	}

	[Fact]
	public void EnergyDrainsByDifficultyButNotWhileDivingAndFeathersRestoreIt()
	{
		// Difficulty 1 is what the Hard option saves; 2.05 s of play is expected to leave 94.
		Play("Difficulty", 1);
		Run(2050f);
		Assert.Equal(94f, EnergyManager.Instance.Energy);

		// With the ground gone, the held touch keeps diving, and the energy must not change during
		// the dive.
		Host.Find("Ground").SetActive(false);
		Touch(640f, 360f, 300f);
		Assert.True(Character.Instance.IsDiving());
		float energy = EnergyManager.Instance.Energy;
		Run(2000f);
		Assert.Equal(energy, EnergyManager.Instance.Energy);
		Host.Release(0);
		Run(50f);

		// Lowered by 30 first, so that the feather's gain of 15 has room to show.
		EnergyManager.Instance.DecrementEnergy(30f);
		energy = EnergyManager.Instance.Energy;
		GameObject feather = GimmickSpawn.Instance.itemList[0].prefab;
		Object.Instantiate(feather, Hanger.Instance.transform.position, Quaternion.identity);
		Run(100f);
		Assert.Equal(energy + 15f, EnergyManager.Instance.Energy);
		Assert.Equal("recover_small", Character.Instance.GetComponent<Animator>().trigger);

		// While falling, the character is expected to leave the feather uncollected and the energy
		// unchanged.
		Character.Instance.Fall();
		GameObject left = (GameObject)Object.Instantiate(feather, Hanger.Instance.transform.position, Quaternion.identity);
		Run(50f);
		Assert.Equal(energy + 15f, EnergyManager.Instance.Energy);
		Assert.True(left);
	}

	[Fact]
	public void AnObstacleCostsEnergyOnceAndAnEmptyBarEndsInGameOver()
	{
		Play();
		GameObject rock = Rock();
		Run(100f);
		// One hit costs 15 and counts one crash; the rock stays while invincibility lasts and
		// costs nothing more.
		Assert.Equal(85f, EnergyManager.Instance.Energy);
		Assert.Equal(1, Character.Instance.CrashCount);
		Assert.Equal("damaged", Hanger.Instance.GetComponent<SkeletonAnimation>().state.GetCurrent(0));
		Run(1000f);
		Assert.Equal(Hanger.State.INVINCIBLE, Hanger.Instance.HangerState);
		Assert.Equal(85f, EnergyManager.Instance.Energy);
		Object.Destroy(rock);
		Run(1200f);
		Assert.Equal(Character.State.NORMAL, Character.Instance.CharacterState);
		Assert.True(Hanger.Instance.GetComponent<MeshRenderer>().enabled);

		// 85 - 84 leaves at most 1, which the drain is expected to empty within 1.1 s; the
		// character and hanger fall, and the game ends 1.5 s later.
		EnergyManager.Instance.DecrementEnergy(84f);
		Run(1100f);
		Assert.Equal(Character.State.FALLING, Character.Instance.CharacterState);
		Assert.Equal(Hanger.State.FALLING, Hanger.Instance.HangerState);
		Run(1500f);
		Assert.Equal(GameManager.State.GAME_OVER, GameManager.Instance.GameState);
		Assert.True(Host.Find("GUIGame/OverlayMenus/ProgressDisplay").activeSelf);
		Assert.Matches("^[0-9]+%$", Get<UILabel>("GUIGame/OverlayMenus/ProgressDisplay/Percent").text);
		// Game over waits for the player: 70 s later it still holds, and no clear has been saved.
		Run(70000f);
		Assert.Equal(GameManager.State.GAME_OVER, GameManager.Instance.GameState);
		Assert.Contains("ClearedStages\t0", File.ReadAllText(PrefsPath));
		Key();
		Run(600f);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
	}

	[Fact]
	public void WavesScrollPastAndTheEndWaveCompletesTheStage()
	{
		Play();
		Scenes.set(EnergyManager.Instance, "LOSS_PER_SECOND_NORMAL", 0f);
		Scenes.set(EnergyManager.Instance, "LOSS_COLLISION_NORAML", 0f);
		Wave[] waves = GimmickSpawn.Instance.GetComponentsInChildren<Wave>();
		Assert.Equal(2, waves.Length);
		Assert.Equal(16f, waves[0].transform.position.x, 0);
		Transform feather = waves[0].GetComponentInChildren<EnergyRecoveryItem>().transform;
		Assert.Equal(new Vector3(14f, 4f, 0f), feather.localPosition);

		Run(10000f);
		// Going from x 16 to -14 in 10 s is a scroll of 3 units a second.
		Assert.Equal(-14f, waves[0].transform.position.x, 0);
		Assert.True(GimmickSpawn.Instance.GetComponentsInChildren<Wave>().Length >= 3);
		Run(20000f);
		Assert.False(waves[0]);
		Assert.Equal(GameManager.State.PLAYING, GameManager.Instance.GameState);
		Run(40000f);
		Assert.Equal(GameManager.State.STAGE_COMPLETE, GameManager.Instance.GameState);
		Assert.False(BgManager.Instance.IsScroll);
	}

	[Fact]
	public void AnEndlessStageKeepsSpawningWavesEachWithItsOwnFeathers()
	{
		Start("Stage1Scene");
		GimmickSpawn spawn = Get<GimmickSpawn>("GimmickSpawn");
		spawn.IsEndless = true;
		spawn.waves = System.Array.FindAll(spawn.waves, w => !w.GetComponent<Wave>().isEnd);
		Run(600f);
		Tap();
		Scenes.set(EnergyManager.Instance, "LOSS_PER_SECOND_NORMAL", 0f);
		Scenes.set(EnergyManager.Instance, "LOSS_COLLISION_NORAML", 0f);
		for (int i = 0; i < 10; i++)
		{
			foreach (Wave wave in spawn.GetComponentsInChildren<Wave>())
			{
				// Instantiate names each copy after its template with (Clone) added, so every live
				// wave maps back to its index in waves; that index must match the spawnedNum and
				// position of the feather item.
				int id = System.Array.FindIndex(spawn.waves, w => wave.name == w.name + "(Clone)");
				EnergyRecoveryItem feather = wave.GetComponentInChildren<EnergyRecoveryItem>();
				if (feather != null)
					Assert.True((spawn.itemList.Find(item => item.spawnedNum == id).pos - (Vector2)feather.transform.localPosition).magnitude < 0.01f, wave.name);
			}
			Run(10000f);
		}
		Assert.True(spawn.GetComponentsInChildren<Wave>().Length >= 2);
		Assert.Equal(GameManager.State.PLAYING, GameManager.Instance.GameState);
	}

	[Fact]
	public void StageCompleteSavesAFirstClearAndLoadsTheNextScene()
	{
		string[] scenes = { "Cutscene3Scene", "StageSelectScene", "Ending" };
		// Stage 3 cleared first with ClearedStages 2 sets PendingUnlock and leads to the third
		// cutscene; stage 2 is a replay, so 2 stays saved and the stage select follows; stage 11
		// saves 11 and leads to the ending.
		int[] stages = { 3, 2, 11 };
		for (int i = 0; i < stages.Length; i++)
		{
			StageSelectCarousel.PendingUnlock = false;
			Start("Stage" + stages[i] + "Scene", "ClearedStages", 2, "Difficulty", 1);
			Run(600f);
			Tap();
			GameManager.Instance.StageComplete(new Vector3(2f, 6f, 0f));
			Assert.Equal(stages[i] == 3, StageSelectCarousel.PendingUnlock);
			Assert.Contains("ClearedStages\t" + (stages[i] == 2 ? 2 : stages[i]), File.ReadAllText(PrefsPath));
			Assert.Contains("StageClear_" + stages[i], SocialUtility.Instance.Reported);
			Assert.Contains("NoDamage_" + stages[i], SocialUtility.Instance.Reported);
			Run(3000f);
			// Given the point (2, 6), the character is expected to be within 0.2 of it after 3 s.
			Assert.True((Character.Instance.transform.position - new Vector3(2f, 6f, 0f)).magnitude < 0.2f);
			Run(1000f);
			Assert.Equal(scenes[i], Application.loadedLevelName);
		}
	}

	[Fact]
	public void AllFeathersAndNoCrashEarnAchievementsButACrashDoesNot()
	{
		Play();
		// The crash from Rock withholds NoDamage_1, so the test expects only GetAllItem_1 to be
		// reported.
		foreach (GimmickSpawn.Item item in GimmickSpawn.Instance.itemList)
			EnergyManager.Instance.IncrementEnergy(1f);
		Rock();
		Run(100f);
		GameManager.Instance.StageComplete(Vector3.zero);
		Assert.Equal(new[] { "GetAllItem_1" }, SocialUtility.Instance.Reported);
	}
}
