using UnityEngine;
using System.Collections;

/// <summary>
/// The tutorial's character. An obstacle touching it while it floats costs energy and stops it for
/// HIT_MS, then it is invincible, its sprite flashing, for INVINCIBLE_MS. Out of energy it falls, and
/// once its sprite has dropped out of the view it is dead and the tutorial is over. During the intro a
/// press starts play.
/// </summary>
public class TutorialCharacter : MonoBehaviour
{
	public enum State
	{
		FLOAT,
		HIT,
		INVINCIBLE,
		FALLING,
		DEAD
	}

	public float HIT_MS;
	public float INVINCIBLE_MS;

	private State state;
	private TutorialCharacterInput characterInput;
	private TutorialCharacterSprite characterSprite;
	private Renderer spriteRenderer;

	private static TutorialCharacter instance;

	public static TutorialCharacter Instance
	{
		get { return instance; }
	}

	public State CharacterState
	{
		get { return state; }
	}

	public void Awake()
	{
		if (!instance)
			instance = this;
	}

	public void Start()
	{
		characterInput = GetComponent<TutorialCharacterInput>();
		characterSprite = GetComponentInChildren<TutorialCharacterSprite>();
		spriteRenderer = characterSprite.GetComponent<Renderer>();
	}

	public void Update()
	{
		if (TutorialManager.Instance.IsIntro())
		{
			if (TouchManager.Instance.TouchHandlers[0].Pressed)
				TutorialManager.Instance.StartPlaying();
		}
		else if (state == State.FALLING && Camera.main.WorldToScreenPoint(spriteRenderer.bounds.max).y < 0f)
		{
			state = State.DEAD;
			TutorialManager.Instance.GameOver();
		}
	}

	public void OnTriggerEnter2D(Collider2D collided)
	{
		collide(collided);
	}

	public void OnTriggerStay2D(Collider2D collided)
	{
		collide(collided);
	}

	private void collide(Collider2D collided)
	{
		if (!TutorialManager.Instance.IsUpdatable() || state != State.FLOAT)
			return;

		if (LayerMask.LayerToName(collided.gameObject.layer) == "Obstacle")
		{
			TutorialEnergyManager.Instance.DecrementEnergy(TutorialEnergyManager.Instance.ENERGY_LOSS_COLLISION);
			state = State.HIT;
			StartCoroutine(hitCoroutine());
		}
	}

	private IEnumerator hitCoroutine()
	{
		yield return new WaitForSeconds(HIT_MS / 1000f);
		SetInvincibility(true);
		yield return new WaitForSeconds(INVINCIBLE_MS / 1000f);
		if (state == State.INVINCIBLE)
			SetInvincibility(false);
	}

	public bool IsDiving()
	{
		return characterInput.Diving();
	}

	public void SetInvincibility(bool invincible)
	{
		state = invincible ? State.INVINCIBLE : State.FLOAT;
		characterSprite.SetFlashing(invincible);
	}

	public void Fall()
	{
		state = State.FALLING;
	}
}
