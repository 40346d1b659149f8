/*
 * Keeps the 2D colliders on this object and its direct children switched off until this object's
 * renderer becomes visible to a camera, and switches them off again when it leaves view.
 */
using UnityEngine;

public class ColliderVisibleEnable : MonoBehaviour {
	
	public virtual void Awake(){
		if ( this.collider2D != null ){
			this.collider2D.enabled = false;
		}
		
		// Looping over a Transform visits only direct children, so grandchildren's colliders are
		// never touched.
		foreach ( Transform child in transform ){
			if ( child.collider2D != null ){
				child.collider2D.enabled = false;
			}
		}
	}
	
	private void OnBecameVisible(){
		if ( this.collider2D != null ){
			this.collider2D.enabled = true;
		}
		
		foreach ( Transform child in transform ){
			if ( child.collider2D != null ){
				child.collider2D.enabled = true;
			}
		}
	}
	
	private void OnBecameInvisible(){
		if ( this.collider2D != null ){
			this.collider2D.enabled = false;
		}
		
		foreach ( Transform child in transform ){
			if ( child.collider2D != null ){
				child.collider2D.enabled = false;
			}
		}
	}
}
