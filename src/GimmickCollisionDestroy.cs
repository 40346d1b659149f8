/*
 * Destroys its GameObject 0.1 s after any trigger contact, whichever collider touched it.
 */
using UnityEngine;
using System.Collections;

public class GimmickCollisionDestroy : MonoBehaviour {
	
	public void OnTriggerEnter2D(Collider2D collided)
	{
		StartCoroutine("WaitDestroy");
	}
	
	IEnumerator WaitDestroy()
	{
		yield return new WaitForSeconds(0.1f);
		
		Destroy(this.gameObject);
	}
}
