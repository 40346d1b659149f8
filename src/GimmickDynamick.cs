/*
 * Once active, it moves in a straight line at speed units per second in the chosen direction; both
 * diagonal directions go left while rising or falling.
 */
using UnityEngine;

public class GimmickDynamick : GimmickBase {
	
	[SerializeField] private Direction direction;
	[SerializeField] private float speed = 2.0f;
	
	public enum Direction
	{
		Holizontality,
		VerticalityUp,
		VerticalityDown,
		DiagonallyUp,
		DiagonallyDown
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!IsUpdate())
			return;
		
		float t = Time.deltaTime;
		Vector2 pos = transform.position;
		
		switch(direction)
		{
		case Direction.Holizontality: pos -= new Vector2(t * speed, 0.0f); break;
		case Direction.VerticalityUp: 
			pos += new Vector2(0.0f, t * speed); 
			break;
		case Direction.VerticalityDown: pos -= new Vector2(0.0f, t * speed); break;
		// Subtracting (t*speed, -t*speed) moves left and up; each axis moves at full speed, so
		// diagonal travel is about 1.41 times speed.
		case Direction.DiagonallyUp: pos -= new Vector2(t * speed, -t * speed); break;
		case Direction.DiagonallyDown: pos -= new Vector2(t * speed, t * speed); break;
		}
		
		transform.position = pos;
	}
}
