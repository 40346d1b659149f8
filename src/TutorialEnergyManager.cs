/*
 * Tutorial energy store exposed through a static singleton and clamped to 0..MAX_ENERGY. During
 * play it drains ENERGY_LOSS_PER_SECOND once per accumulated second while the character floats
 * without diving. When energy reaches zero it makes the character fall. Other scripts change
 * energy through the increment and decrement methods.
 */
using UnityEngine;

public class TutorialEnergyManager : MonoBehaviour {

	public float MAX_ENERGY;
    public float ENERGY_LOSS_PER_SECOND;
	public float ENERGY_LOSS_COLLISION;

	private float energy;
	/// <summary>
	/// Milliseconds gathered toward the next one-second drain; the count pauses, but does not
	/// reset, outside floating play.
	/// </summary>
	private float energyLossMs;

	public float Energy {
		get {
			return energy;
		}
	}
	
	private static TutorialEnergyManager instance = null;
	public static TutorialEnergyManager Instance {
		get {
			return instance;
		}
	}
	
	public void Awake() {
		if (!instance) {
			instance = this;
		}
	}
	
	public void Start() {
		energy = this.MAX_ENERGY;
	}
	
	public void Update() {
		// Gameplay hasn't officially started, pause input
		if (!TutorialManager.Instance.IsUpdatable()) {
			return;
		}
		
		// No energy loss unless the character is floating and not diving
		if (TutorialCharacter.Instance.CharacterState != TutorialCharacter.State.FLOAT
		    || TutorialCharacter.Instance.IsDiving()) {
			return;
		}

		// Monitor energy loss
		energyLossMs = energyLossMs + SceneManager.DtMs;
		// Subtracting 1000 instead of resetting keeps the remainder; e.g. 1016 ms drains once and
		// carries 16 ms into the next second.
		if (energyLossMs > 1000f) {
			energyLossMs = energyLossMs - 1000f;
			DecrementEnergy(ENERGY_LOSS_PER_SECOND);
			
			// Out of energy -> Character falls
			if (energy <= 0.0) {
				TutorialCharacter.Instance.Fall();
			}
		}
	}
	
	public void IncrementEnergy(float amount) {
		changeEnergy(amount);
	}
	
	public void DecrementEnergy(float amount) {
		changeEnergy(-amount);
	}
	
	/// <summary>
	/// Positive amounts add and negative amounts subtract, then the result is clamped; e.g. 2 minus
	/// 5 gives 0.
	/// </summary>
	private void changeEnergy(float amount) {
		energy = energy + amount;
		if (energy > MAX_ENERGY) {
			energy = MAX_ENERGY;
		} else if (energy <= 0f) {
			energy = 0f;
		}
	}

}
