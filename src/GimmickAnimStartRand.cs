/*
 * Fires the Animator's "start" trigger after a random delay of zero to one second.
 */
using UnityEngine;
using System.Collections;

public class GimmickAnimStartRand : MonoBehaviour {
	
	void Start () {
		StartCoroutine(waitStart());	
	}
	
	private IEnumerator waitStart(){
		
		Animator anim = GetComponent<Animator>();
		
		float waitTime = Random.Range(0.0f, 1.0f);
		
		yield return new WaitForSeconds(waitTime);
		
		anim.SetTrigger("start");	
	}
}
