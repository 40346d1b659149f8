/*
 * Routes the hanger's trigger contacts, on entry and on every frame of overlap while the game is
 * updatable, by the other object's layer: items are grabbed, obstacles and ground cause a crash.
 */
using UnityEngine;

public class HangerCollision : MonoBehaviour
{
	public void OnTriggerEnter2D(Collider2D collided)
	{
        if (!GameManager.Instance.IsUpdatable())
            return;

		collide(collided);
	}

    public void OnTriggerStay2D(Collider2D collided)
    {
        if (!GameManager.Instance.IsUpdatable())
            return;

        collide(collided);
	}

	private void collide(Collider2D collided)
	{
		GameObject go = collided.gameObject;
		string layer = LayerMask.LayerToName(go.layer);

		if (layer == "Item")
		{
			go.GetComponent<Item>().Grab();
		}
		else if (layer == "Obstacle")
		{
			Hanger.Instance.Crash(false);
		}
        else if (layer == "Ground")
        {
            Hanger.Instance.Crash(true);
        }
	}
}
