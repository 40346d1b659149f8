/// <summary>
/// The tutorial character's input, read as the stage character's. It ticks the instruction bubbles: the
/// first when the player first moves sideways, the second and last when the player first dives.
/// </summary>
public class TutorialCharacterInput : CharacterInput
{
	public void Update()
	{
		if (!TutorialManager.Instance.IsUpdatable())
			return;

		int bubble = TutorialManager.Instance.CurrentBubbleIndex();
		if (bubble == 0 && MovementInputX() != 0)
			TutorialManager.Instance.ChangeBubble(0);
		else if (bubble == 1 && Diving())
			TutorialManager.Instance.ChangeBubble(1, true);
	}
}
