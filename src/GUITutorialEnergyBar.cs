/*
 * Animates a UISprite's fill toward the current energy fraction, easing with SmoothDamp every
 * frame and retargeting only when the energy value changes. Start reads the sprite, max energy and
 * current energy, so TutorialEnergyManager must exist by then.
 */
using UnityEngine;

public class GUITutorialEnergyBar : MonoBehaviour {
	
	public float MAX_FILL_MS = 1500;
	
	private UISprite sprite;
	private float maxValue;
	private float prevValue;
	
	private bool initialized;
	private float toValue;
	private float dampSecs;
	private float dampVelocity;
	
	public void Start() {
		sprite = GetComponent<UISprite>();
		toValue = sprite.fillAmount;
		maxValue = TutorialEnergyManager.Instance.MAX_ENERGY;
		prevValue = TutorialEnergyManager.Instance.Energy;
		initialized = true;
	}
	
	public void Update() {
		if (!initialized) {
			return;
		}
		
		updateValue();
	}
	
	private void updateValue() {
		float newValue = TutorialEnergyManager.Instance.Energy;
		if (prevValue != newValue) {
			toValue = newValue / maxValue;
			// Damping time scales with the gap so a full-bar change takes MAX_FILL_MS; e.g. a 0.4
			// gap at 1500 ms gives 0.6 s.
			dampSecs = (Mathf.Abs(toValue - sprite.fillAmount) * MAX_FILL_MS) / 1000f;
			prevValue = newValue;
		}
		
		sprite.fillAmount = Mathf.SmoothDamp(sprite.fillAmount, toValue, ref dampVelocity, dampSecs);
	}
}
