/*
 * Chases the "Character" object once active. While homing, it faces the target and steps toward it
 * at speed. After homingTime seconds of activity, or after any trigger contact, it stops tracking
 * and falls straight down at the same speed.
 */
using UnityEngine;

public class GimmickHoming : GimmickBase {
	
	[SerializeField] private float speed = 2.0f;
	[SerializeField] private float homingTime = 3.0f;
	private float totalTime;
	
	private bool isHit;
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		target = GameObject.Find("Character");
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!IsUpdate())
			return;
		
		float time = Time.deltaTime;
		totalTime += time;
		
		if(isHit || totalTime > homingTime)
		{	
			transform.position += new Vector3(0.0f, -speed * time, 0.0f);
		}
		else
		{
			// The direction is recomputed every frame, so the path bends as the target moves.
			Vector2 vecNormal = ( target.transform.position - transform.position ).normalized;
		
			transform.rotation = LookAt2D (transform, target.transform.position, Vector2.right);
			transform.position += new Vector3( vecNormal.x * speed * time, vecNormal.y * speed * time, 0 );
		}
		
	}

    private Quaternion LookAt2D( Transform self, Vector3 target, Vector2 forward )
    {
        var diffForward = GetForwardDiffPoint(forward);
		
		var dif = target - self.position;
		// Subtracts the forward offset from the atan2 angle; with Vector2.right passed in the
		// offset is 180, so a target directly to the right gives -180 degrees.
		return Quaternion.AngleAxis( Mathf.Atan2( dif.y, dif.x ) * Mathf.Rad2Deg - diffForward, Vector3.forward );
    }
	
	private float GetForwardDiffPoint( Vector2 forward )
    {
        // Equals compares the vector values, so only an exact up or right picks 90 or 180; any
        // other vector gives 0.
        if ( Equals( forward, Vector2.up ) )
            return 90.0f;

        else if ( Equals( forward, Vector2.right ) )
            return 180.0f;

        else
            return 0.0f;
    }
	
	public void OnTriggerEnter2D(Collider2D collided)
	{
		isHit = true;
	}
}
