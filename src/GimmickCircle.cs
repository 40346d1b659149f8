/*
 * Once active, it orbits a centre that drifts left at the background movement speed. It turns
 * speed degrees per second, anticlockwise for Left and clockwise for Rihgt.
 */
using UnityEngine;

public class GimmickCircle : GimmickBase {
	
	[SerializeField] private Direction direction;
	[SerializeField] private float speed = 100.0f;
	[SerializeField] private float radius = 2.0f;
	[SerializeField] private float angle;
	public enum Direction	{ Rihgt, Left }
	
	private Vector2 startPos;
	private bool isFirst;
	private float movement;
	private float movePosX;

	public override void Start ()
	{
		base.Start ();
		isFirst = true;
		// Read once here, so later changes to BgManager.movement are not followed.
		movement = BgManager.Instance.movement;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!IsUpdate())
			return;
		
		if(isFirst)
		{
			// Captured at activation; the orbit centre is one radius to the left of this point, so
			// at angle 0 the object sits exactly at startPos.
			startPos = transform.position;
			isFirst = false;
		}
		
		startPos.x -= movement * Time.deltaTime;
		
		switch(direction)
		{
		case Direction.Left: angle += speed * Time.deltaTime;
			transform.position = new Vector2(radius * Mathf.Cos (angle/180.0f * Mathf.PI), radius * Mathf.Sin (angle/180.0f * Mathf.PI)) + new Vector2(startPos.x - radius, startPos.y);
			break;
		case Direction.Rihgt: angle -= speed * Time.deltaTime;
			transform.position = new Vector2(radius * Mathf.Cos (angle/180.0f * Mathf.PI), radius * Mathf.Sin (angle/180.0f * Mathf.PI)) + new Vector2(startPos.x - radius, startPos.y);
			break;
		}

		// Keeps the angle within 0 to 360; a single wrap is enough while one frame turns less than
		// a full circle.
		if(angle > 360.0f)
			angle -= 360.0f;
		
		if(angle < 0.0f)
			angle += 360.0f;
	}
}
