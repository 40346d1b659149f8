/*
 * Eases a sprite's fill toward the current energy as a fraction of the maximum: Start records the
 * maximum and the starting energy, and each Update retargets when energy has changed and moves the
 * fill with SmoothDamp.
 */
using UnityEngine;

public class GUIEnergyBar : MonoBehaviour
{
    private UISprite sprite;

    private float maxValue;
    private float prevValue;
    private bool initialized;

    private float toValue;
    private float dampSecs;
    private float dampVelocity;

    public float MAX_FILL_MS = 1000;

    // Use this for initialization
    public void Start()
    {
        this.sprite = GetComponent<UISprite>();

        this.toValue = this.sprite.fillAmount;
        this.maxValue = EnergyManager.Instance.MAX_ENERGY;
        this.prevValue = EnergyManager.Instance.Energy;
        this.initialized = true;
    }

    // Update is called once per frame
    public void Update()
    {
        if (!this.initialized)
            return;

        updateValue();
    }

    private void updateValue()
    {
        float value = EnergyManager.Instance.Energy;

        if (this.prevValue != value)
        {
            this.toValue = value / maxValue;
            // Smoothing time scales with the fill distance: going from 0.2 to 0.7 with MAX_FILL_MS
            // 1000 gives 0.5 seconds, so a full-bar change takes MAX_FILL_MS.
            this.dampSecs = Mathf.Abs(this.toValue - this.sprite.fillAmount) * this.MAX_FILL_MS / 1000f;
            this.prevValue = value;
        }

        sprite.fillAmount = Mathf.SmoothDamp(sprite.fillAmount, this.toValue, ref this.dampVelocity, this.dampSecs);
    }
}
