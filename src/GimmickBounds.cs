/*
 * Launches its rigidbody at a set velocity in Start and bounces on trigger contact. Against the
 * Ground layer only the vertical part flips, against other layers both parts flip, and each part
 * is scaled by bounce.
 */
using UnityEngine;

public class GimmickBounds : GimmickBase {
	
	[SerializeField] private Vector2 velocity;
	[SerializeField] private float bounce;

	public override void Start ()
	{
		base.Start ();
		rigidbody2D.velocity = velocity;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!IsUpdate())
			return;
		
	}
	public void OnTriggerEnter2D(Collider2D collided)
	{
		GameObject go = collided.gameObject;
		string layerName = LayerMask.LayerToName(go.layer);
		
		Debug.Log("collid");
		if(layerName == "Ground"){
			// Example: a velocity of (3, -4) with bounce 0.8 becomes (2.4, 3.2) after hitting the
			// ground.
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * bounce, rigidbody2D.velocity.y * -bounce);
		}else{
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * -bounce, rigidbody2D.velocity.y * -bounce);
		}
	}
}
