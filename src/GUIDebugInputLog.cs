/*
 * Shows a rolling on-screen log of touch input: each frame it compares the character input's
 * holding and horizontal-swipe handler indices and swipe direction with the last values seen. When
 * one changes to a valid index it appends a line, and it rewrites the label only if something was
 * added.
 */
using UnityEngine;

public class GUIDebugInputLog : MonoBehaviour
{
	private CharacterInput characterInput;
	private UILabel label;

	private System.Collections.Generic.List<string> log;

	public int LOG_LENGTH;

	/// <summary>
	/// -1 means no handler; a change back to -1 updates the stored value but logs nothing.
	/// </summary>
	private int holdingIndex = -1;
	private int xInputIndex = -1;
	private int xInputDir = 0;

	// Use this for initialization
	public void Start()
	{
		characterInput = Character.Instance.GetComponent<CharacterInput>();
		label = GetComponentInChildren<UILabel>();

		log = new System.Collections.Generic.List<string>();
	}
	
	// Update is called once per frame
	public void Update()
	{
		bool logChanged = false;

		if (holdingIndex != characterInput.HoldingHandlerIndex )
		{
			holdingIndex = characterInput.HoldingHandlerIndex;

			if (holdingIndex != -1)
			{
				string logStr = string.Format("{0}: HOLDING", holdingIndex );
				appendLog(logStr);

				logChanged = true;
			}
		}

		if (xInputIndex != characterInput.XInputHandlerIndex || xInputDir != characterInput.MovementInputX() )
		{
			xInputIndex = characterInput.XInputHandlerIndex;
			xInputDir = characterInput.MovementInputX();

			if (xInputIndex != -1)
			{
				string logStr = string.Format("{0}: SWIPE {1}", xInputIndex, xInputDir == 1 ? "RIGHT" : xInputDir == -1 ? "LEFT" : "STATIONARY" );
				appendLog(logStr);

				logChanged = true;
			}
		}

		if (logChanged)
		{
			label.text = string.Join("\n", log.ToArray());
		}
	}

	private void appendLog(string logStr)
	{
		log.Add(logStr);
		// Drops the oldest line so at most LOG_LENGTH remain; with LOG_LENGTH zero or below every
		// line is removed at once.
		if (log.Count > LOG_LENGTH)
			log.RemoveAt(0);
	}
}
