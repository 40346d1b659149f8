using UnityEngine;

/// <summary>
/// One jump button a stage, its children "JumpButton0" to "JumpButton11", and the cursor on the focused
/// one. A press snaps the carousel to the button's stage; a locked stage's button takes no press.
/// </summary>
public class GUIJumpButtonList : MonoBehaviour
{
	private const int STAGE_COUNT = 12;

	private UIButton[] buttons;
	private GUIStageSelectCursor cursor;
	private int unlockedStages;

	public void Init(int unlockedStages, int startingIndex)
	{
		this.unlockedStages = unlockedStages;
		this.cursor = this.GetComponentInChildren<GUIStageSelectCursor>();
		this.buttons = new UIButton[STAGE_COUNT];
		for (int i = 0; i < STAGE_COUNT; i++)
		{
			int index = i;
			this.buttons[i] = this.transform.FindChild("JumpButton" + i).GetComponent<UIButton>();
			this.buttons[i].onClick.Add(delegate { StageSelectCarousel.Instance.SnapToIndex(index); });
			this.SetButtonFocus(i, i == startingIndex);
		}
		this.SetEnabled(true);
		this.cursor.Init(this.buttons[startingIndex].transform.localPosition);
	}

	/// <summary>
	/// The focused button shows white and the cursor moves onto it; the others show grey.
	/// </summary>
	public void SetButtonFocus(int index, bool focused)
	{
		this.buttons[index].GetComponent<UISprite>().color = focused ? Color.white : new Color(0.5f, 0.5f, 0.5f);
		if (focused)
			this.cursor.MoveToPosition(this.buttons[index].transform.localPosition);
	}

	public void SetEnabled(bool enabled)
	{
		for (int i = 0; i < STAGE_COUNT; i++)
			this.buttons[i].enabled = enabled && i < this.unlockedStages;
	}
}
