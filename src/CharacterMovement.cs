/// <summary>
/// Moves the stage character by the tutorial character's rules, read from GameManager and Character.
/// </summary>
public class CharacterMovement : TutorialCharacterMovement
{
	protected override bool isUpdatable()
	{
		return GameManager.Instance.IsUpdatable();
	}

	protected override bool isStopped()
	{
		return Character.Instance.CharacterState == Character.State.HIT ||
		       Character.Instance.CharacterState == Character.State.DEAD;
	}

	protected override bool isFalling()
	{
		return Character.Instance.CharacterState == Character.State.FALLING;
	}
}
