/*
 * Base for pickups; subclasses implement Grab and use grabbed to ignore repeat grabs.
 */
using UnityEngine;

public abstract class Item : ColliderVisibleEnable
{
    protected bool grabbed;

	public abstract void Grab();
}
