using UnityEngine;
using System.Collections;

/// <summary>
/// The tutorial's instruction bubbles, its children in order, one shown at a time. Each bubble's label
/// shows the text under its key, and its child "CheckMark" shows once its instruction is done.
/// </summary>
public class TutorialInstructionBubble : MonoBehaviour
{
	private readonly string[] TEXT_KEYS = new string[] { "TUTORIAL_MOVE", "TUTORIAL_DIVE" };

	/// <summary>
	/// How long a check mark shows before the next bubble.
	/// </summary>
	public float CHECK_MS = 1000f;

	private int activeIndex = -1;

	/// <summary>
	/// The bubble waiting for its instruction, -1 while none is.
	/// </summary>
	public int ActiveIndex
	{
		get { return activeIndex; }
	}

	public void Start()
	{
		for (int i = 0; i < TEXT_KEYS.Length; i++)
			transform.GetChild(i).GetComponent<UILabel>().text = TextLoader.GetText(TEXT_KEYS[i]);
		show(0);
	}

	/// <summary>
	/// Shows the bubble's check mark, then the next bubble, or none after the last (end).
	/// </summary>
	public void ShowCheckMark(int index, bool end)
	{
		activeIndex = -1;
		transform.GetChild(index).FindChild("CheckMark").gameObject.SetActive(true);
		StartCoroutine(next(index, end));
	}

	private IEnumerator next(int index, bool end)
	{
		yield return new WaitForSeconds(CHECK_MS / 1000f);
		transform.GetChild(index).gameObject.SetActive(false);
		if (!end)
			show(index + 1);
	}

	private void show(int index)
	{
		transform.GetChild(index).gameObject.SetActive(true);
		activeIndex = index;
	}
}
