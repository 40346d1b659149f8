// Stand-in for the game-services sign-in and achievements: each call prints one line and is kept; it signs
// nobody in. Made on first use and kept across scene loads.
using System.Collections.Generic;
using UnityEngine;

public class SocialUtility : MonoBehaviour
{
	private static SocialUtility instance;

	/// <summary>The achievements reported, in order.</summary>
	public List<string> Reported = new List<string>();

	public static SocialUtility Instance
	{
		get
		{
			if (!instance)
			{
				GameObject go = new GameObject("SocialUtility");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SocialUtility>();
			}
			return instance;
		}
	}

	public void Auth(bool silent)
	{
		Debug.Log("[social] sign-in asked" + (silent ? " silently" : "") + "; nobody is signed in");
	}

	public void ShowAchievementUI()
	{
		Debug.Log("[social] achievements: " + string.Join(", ", Reported));
	}

	public void ReportAchievement(string id)
	{
		Reported.Add(id);
		Debug.Log("[social] achievement " + id);
	}
}
