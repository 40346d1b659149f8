/*
 * Eases its transform's local position toward a target with SmoothDamp over about 0.2 s. Init
 * places it on the first target and must run before Update moves it; MoveToPosition only changes
 * the target.
 */
using UnityEngine;

public class GUIStageSelectCursor : MonoBehaviour {
	private Vector3 moveVel = Vector3.zero;
	private Vector3 targetPosition;
	private Transform rootTr;
	private bool inited = false;

	public void Init(Vector3 targetPosition)
	{
		this.rootTr = this.transform;
		this.rootTr.localPosition = targetPosition;
		this.targetPosition = targetPosition;
		this.inited = true;
	}

	public void Update()
	{
		if (!this.inited)
		{
			return;
		}
		this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition, this.targetPosition, ref this.moveVel, 0.2f);
	}

	public void MoveToPosition(Vector3 targetPosition)
	{
		this.targetPosition = targetPosition;
	}
}
