/*
 * Base for gimmicks whose subclasses call IsUpdate each frame. They stay idle until the object is
 * within startInterval of world x 0, and activation then latches. With isReverse set, the sprite
 * and collider stay hidden until the object is more than startInterval left of 0, for example
 * below -15.
 */
using UnityEngine;

public class GimmickBase : ColliderVisibleEnable {
	
	protected bool isUpdate = false;
	protected GameObject target;
	public bool isReverse = false;
	public float startInterval = 15.0f;
	
	public virtual void Start ()
	{
		if ( isReverse )
		{
			GetComponent<SpriteRenderer>().enabled = false;
			GetComponent<Collider2D>().enabled = false;
		}
	}
	
	protected virtual bool IsUpdate()
	{
		if ( isUpdate )
		{
			return true;
		}
		
		if ( isReverse )
		{
			if ( ( 0 - transform.position.x ) > startInterval )
			{
				isUpdate = true;
				GetComponent<SpriteRenderer>().enabled = true;
				GetComponent<Collider2D>().enabled = true;
			}
		}
		else
		{
			if ( Mathf.Abs(transform.position.x) < startInterval )
			{
				isUpdate = true;
			}
		}
		
		return isUpdate;
	}
	
	void Update () {
	}
}
