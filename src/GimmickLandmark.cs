/*
 * Stores a spawned count set through SetSpawnedNum, plus an isCheck flag that Update sets once the
 * object's screen x moves left of the screen centre.
 */
using UnityEngine;

public class GimmickLandmark : MonoBehaviour { 

	private int spawnedNum = 0;
	private bool isCheck;

	public void Start (){
		if ( TutorialManager.Instance != null ){
			isCheck = true;
		}
		isCheck = true;
	}
	
	void Update () {
	
		if ( !isCheck ){
			if ( Camera.main.WorldToScreenPoint(transform.position).x < Screen.width / 2 ){
				isCheck = true;
			}
		}
	}
	
	public void SetSpawnedNum( int num ){
		spawnedNum = num;
	}
}
