using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Play: starts the game as the engine would and lets a person play it by typed commands, one a line.
/// Frames run only when a command asks for them, 60 to a second of game time.
/// </summary>
public static class Program
{
	private const string HELP = "commands: wait MS | touch FINGER X Y | release FINGER | key escape | app pause|resume | click PATH | "
		+ "dialog yes|no | get PATH COMPONENT MEMBER | set PATH COMPONENT MEMBER VALUE | call PATH COMPONENT METHOD [ARGS] | tree | quit";

	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Start("PlayerPrefs.txt", args.Length > 0 ? args[0] : "Title");

		string line;
		while (!Host.Quitted && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0] == "quit") break;
			try
			{
				run(words);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException.Message : e.Message));
			}
		}
	}

	private static void run(string[] w)
	{
		switch (w[0] + "/" + w.Length)
		{
			case "wait/2": Host.Run(float.Parse(w[1])); break;
			case "touch/4": Host.Touch(int.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
			case "release/2": Host.Release(int.Parse(w[1])); break;
			case "key/2": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "app/2": Host.ApplicationPause(w[1] == "pause"); break;
			case "click/2":
				if (!((UIButton)component(w[1], "UIButton")).Press())
					Console.WriteLine("error: " + w[1] + " takes no press now (inactive or disabled)");
				break;
			case "dialog/2": AndroidNativeDialog.Instance.Answer(w[1] == "yes"); break;
			case "get/4": Console.WriteLine(w[1] + " " + w[3] + " = " + member(component(w[1], w[2]), w[3], null)); break;
			case "set/5": member(component(w[1], w[2]), w[3], w[4]); break;
			case "tree/1":
				foreach (GameObject root in Host.Roots()) tree(root.transform, "");
				break;
			default:
				if (w[0] == "call" && w.Length >= 4) callMethod(component(w[1], w[2]), w[3], w);
				else Console.WriteLine("error: " + string.Join(" ", w) + "\n" + HELP);
				break;
		}
	}

	private static Component component(string path, string typeName)
	{
		GameObject go = Host.Find(path);
		if (go == null) throw new ArgumentException("no object " + path);
		foreach (Assembly a in new[] { typeof(GameManager).Assembly, typeof(Host).Assembly })
		{
			Type t = Array.Find(a.GetTypes(), x => x.Name == typeName);
			if (t == null) continue;
			Component c = go.GetComponent(t);
			if (c == null) throw new ArgumentException("no " + typeName + " on " + path);
			return c;
		}
		throw new ArgumentException("no component type " + typeName);
	}

	/// <summary>Reads a field or property, or sets it when value is given.</summary>
	private static object member(object target, string name, string value)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
			PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
			if (f == null && p == null) continue;
			Type type = f != null ? f.FieldType : p.PropertyType;
			if (value == null) return f != null ? f.GetValue(target) : p.GetValue(target);
			object v = parse(value, type);
			if (f != null) f.SetValue(target, v);
			else p.SetValue(target, v);
			return v;
		}
		throw new ArgumentException("no member " + name);
	}

	private static void callMethod(object target, string name, string[] w)
	{
		MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) throw new ArgumentException("no method " + name);
		ParameterInfo[] ps = m.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
			args[i] = i + 4 < w.Length ? parse(w[i + 4], ps[i].ParameterType) : ps[i].DefaultValue;
		object result = m.Invoke(target, args);
		if (m.ReturnType != typeof(void)) Console.WriteLine(name + " = " + result);
	}

	private static object parse(string value, Type type)
	{
		return type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	private static void tree(Transform tr, string indent)
	{
		Console.WriteLine(indent + tr.name + " " + tr.position + (tr.gameObject.activeSelf ? "" : " (inactive)"));
		foreach (Transform child in tr) tree(child, indent + "  ");
	}
}
