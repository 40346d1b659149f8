using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's scene builders with a fresh save file, and fails a test in
/// which a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();
	protected readonly string PrefsPath = Path.GetTempFileName();

	protected GameTest()
	{
		Console.SetOut(output);
		StageSelectCarousel.PendingUnlock = false;
		StageSelectCarousel.CameFromCutsceneButton = false;
	}

	/// <summary>What the game printed so far.</summary>
	protected string Output { get { return output.ToString(); } }

	/// <summary>Starts the game on the scene, with these saved values ("key", value, ...).</summary>
	protected void Start(string scene, params object[] saved)
	{
		string[] lines = new string[saved.Length / 2];
		for (int i = 0; i < lines.Length; i++) lines[i] = saved[2 * i] + "\t" + saved[2 * i + 1];
		File.WriteAllLines(PrefsPath, lines);
		Scenes.Start(PrefsPath, scene);
	}

	protected static void Run(float ms) { Host.Run(ms); }

	protected static void Touch(float x, float y, float ms)
	{
		Host.Touch(0, x, y);
		Run(ms);
	}

	protected static void Tap(float x = 640f, float y = 360f)
	{
		Touch(x, y, 50f);
		Host.Release(0);
		Run(50f);
	}

	protected static void Swipe(float fromX, float toX)
	{
		Touch(fromX, 360f, 20f);
		Touch(toX, 360f, 20f);
		Host.Release(0);
		Run(20f);
	}

	protected static void Key()
	{
		Host.PressKey(KeyCode.Escape);
		Run(20f);
	}

	protected static T Get<T>(string path) where T : Component { return Host.Find(path).GetComponent<T>(); }

	protected static void Click(string path) { Assert.True(Get<UIButton>(path).Press()); }

	/// <summary>A private field of the object, as the scene file sets it.</summary>
	protected static object Field(object target, string name)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			System.Reflection.FieldInfo f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		throw new MissingFieldException(name);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PrefsPath);
		Assert.Empty(Host.Errors);
	}
}
