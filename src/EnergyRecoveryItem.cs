/*
 * Pickup that, unless the character is falling or dead, adds its energy amount, plays the
 * character's recovery effect and a sound, then destroys itself.
 */
using UnityEngine;

public class EnergyRecoveryItem : Item
{
    public float ENERGY_RECOVER_AMOUNT;
    public bool LARGE_EFFECT;

    public override void Grab()
    {
        // Stops repeat grabs before the destroy takes effect.
        if (this.grabbed)
            return;

        if (Character.Instance.CharacterState == Character.State.FALLING ||
            Character.Instance.CharacterState == Character.State.DEAD)
        {
            return;
        }

        EnergyManager.Instance.IncrementEnergy(ENERGY_RECOVER_AMOUNT);
        Character.Instance.RecoverEnergy(LARGE_EFFECT);

        this.grabbed = true;
        AudioManager.Instance.PlaySfx("GrabFeather", 0.175f, 1.0f);
        Destroy(this.gameObject);
    }
}
