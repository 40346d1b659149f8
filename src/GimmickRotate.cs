/*
 * Spins the object about z at speed degrees per second from the first frame, without waiting on
 * IsUpdate.
 */
using UnityEngine;

public class GimmickRotate : GimmickBase {
	
	[SerializeField] private float speed = 2.0f;
	private float rotate;
	
	// Update is called once per frame
	void Update () {
		
		float t = Time.deltaTime;
		rotate += t * speed;
		
		if(rotate > 360.0f)
			rotate -= 360.0f;
		
		transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotate);
	}
}
