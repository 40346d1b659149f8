// Stand-in for the Android native dialog plug-in: the dialog prints as one line, and the host answers it.
using System;
using UnityEngine;

public class AndroidNativeDialog : MonoBehaviour
{
	private static AndroidNativeDialog instance;
	private Action onYes, onNo;

	public static AndroidNativeDialog Instance { get { return instance; } }

	public void Awake() { instance = this; }

	public void ShowDialogWindow(string title, string yes, string no, Action onYes, Action onNo)
	{
		Debug.Log(string.Format("[dialog] {0} [{1}] [{2}]", title, yes, no));
		this.onYes = onYes;
		this.onNo = onNo;
	}

	/// <summary>The host's answer to the open dialog: runs the chosen callback once.</summary>
	public void Answer(bool yes)
	{
		Action chosen = yes ? onYes : onNo;
		onYes = onNo = null;
		if (chosen != null) chosen();
	}
}
