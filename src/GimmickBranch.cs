/*
 * Once active, it slides left at speed units per second while spinning at 720 degrees per second,
 * which is two turns a second.
 */
using UnityEngine;

public class GimmickBranch : GimmickBase 
{
	[SerializeField] private float speed = 4.0f;
	private float angle;

	// Update is called once per frame
	void Update () {
		
		if(!IsUpdate())
			return;
		
		float t = Time.deltaTime;
		Vector2 pos = transform.position;
		pos -= new Vector2(t * speed, 0);
		transform.position = pos;
		
		angle += t * 720.0f;
		
		if(angle > 360.0f)
			angle -= 360.0f;
		
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
	}
}
