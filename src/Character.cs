using UnityEngine;
using System.Collections;

/// <summary>
/// The player character in the stages, on the object named "Character". A crash costs energy and stops
/// it for HIT_MS, then leaves it invincible for INVINCIBLE_MS; out of energy it falls, and once it has
/// dropped out of the view it is dead and the game is over. During the intro a press starts play.
/// </summary>
public class Character : MonoBehaviour
{
	public enum State
	{
		NORMAL,
		HIT,
		INVINCIBLE,
		FALLING,
		DEAD
	}

	public float HIT_MS;
	public float INVINCIBLE_MS;
	/// <summary>
	/// About the time the drift to the end position takes, in seconds.
	/// </summary>
	public float END_DRIFT_SECS = 1f;

	private State state;
	private int crashCount;
	private CharacterInput characterInput;
	private Animator animator;
	private Renderer characterRenderer;

	private bool drifting;
	private Vector3 endDriftPosition;
	private Vector3 driftVelocity;

	private static Character instance;

	public static Character Instance
	{
		get { return instance; }
	}

	public State CharacterState
	{
		get { return state; }
	}

	public int CrashCount
	{
		get { return crashCount; }
	}

	public void Awake()
	{
		if (!instance)
			instance = this;
	}

	public void Start()
	{
		characterInput = GetComponent<CharacterInput>();
		animator = GetComponent<Animator>();
		characterRenderer = GetComponent<Renderer>();
	}

	public void Update()
	{
		if (GameManager.Instance.GameState == GameManager.State.INTRO)
		{
			if (TouchManager.Instance.TouchHandlers[0].Pressed)
				GameManager.Instance.StartPlaying();
		}
		else if (state == State.FALLING && Camera.main.WorldToScreenPoint(characterRenderer.bounds.max).y < 0f)
		{
			state = State.DEAD;
			GameManager.Instance.GameOver();
		}
		else if (drifting)
		{
			transform.position = Vector3.SmoothDamp(transform.position, endDriftPosition, ref driftVelocity, END_DRIFT_SECS);
		}
	}

	public bool IsDiving()
	{
		return characterInput.Diving();
	}

	public void Crash(bool isGroundCollision)
	{
		if (state != State.NORMAL)
			return;

		crashCount++;
		EnergyManager.Instance.DecrementEnergy(EnergyManager.Instance.ENERGY_LOSS_COLLISION);
		state = State.HIT;
		Hanger.Instance.Hit();
		StartCoroutine(hitCoroutine());
	}

	/// <summary>
	/// Runs on scaled time, so a pause holds it.
	/// </summary>
	private IEnumerator hitCoroutine()
	{
		yield return new WaitForSeconds(HIT_MS / 1000f);
		if (EnergyManager.Instance.Energy <= 0f)
		{
			Fall();
			yield break;
		}

		SetInvincibility(true);
		yield return new WaitForSeconds(INVINCIBLE_MS / 1000f);
		if (state == State.INVINCIBLE)
			SetInvincibility(false);
	}

	public void SetInvincibility(bool invincible)
	{
		state = invincible ? State.INVINCIBLE : State.NORMAL;
		Hanger.Instance.SetInvincibility(invincible);
	}

	public void Fall()
	{
		state = State.FALLING;
		Hanger.Instance.Fall();
	}

	public void RecoverEnergy(bool large)
	{
		animator.SetTrigger(large ? "recover_large" : "recover_small");
	}

	public void SetEndDriftPosition(Vector3 pos)
	{
		endDriftPosition = pos;
		drifting = true;
	}
}
