/*
 * Flies in a straight line at speed once activated by its distance from the "Character" object.
 */
using UnityEngine;

public class GimmickBullet : GimmickBase {
	
	[SerializeField] private float speed = 15.0f;
	[SerializeField] private float angle;
	
	public override void Start ()
	{
		base.Start ();
		target = GameObject.Find("Character");

		// The sprite is rotated by the configured angle, but travel uses angle plus 90, so an
		// angle of 0 moves straight up.
		transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
		angle += 90.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!IsUpdate())
			return;
		
		float moveSpeed = speed * Time.deltaTime;

		transform.position += new Vector3( moveSpeed * Mathf.Cos (angle/180.0f * Mathf.PI), moveSpeed * Mathf.Sin (angle/180.0f * Mathf.PI));
	}
	
	protected override bool IsUpdate()
	{
		if ( isUpdate )
		{
			return true;
		}
		
		// Activates once the bullet is less than startInterval to the right of the character, or
		// anywhere to its left.
		if( transform.position.x - target.transform.position.x < startInterval )
		{
			isUpdate = true;
		}
		
		return isUpdate;
	}
}
