/*
 * A ring of parts that travels left as one and then flies apart. Start places partsNum prefab
 * children evenly on a circle of the given radius. Once active, Update moves the parent left at
 * speed until it has travelled interval units, then switches to Burst. In Burst each part is
 * pushed outward along its own angle at burstSpeed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GimmickBirst : GimmickBase
{	
	[SerializeField] public GameObject prefab;
	[SerializeField] private float speed = 4.0f;
	[SerializeField] private float burstSpeed = 10.0f;
	[SerializeField] private float radius = 2.0f;
	[SerializeField] private float interval = 5.0f;
	[SerializeField] private float partsNum = 0;	
	
	private float startPosX;
	private bool isFirst;
	private State state;
	private enum State
	{
		Holizontality,
		Burst,
	}
	
	private class PartsInfo{
		public float angle;
		public GameObject go;
	}
	
	List<PartsInfo> partsList;
	
	public override void Start ()
	{
		base.Start ();
		
		partsList = new List<PartsInfo>();
		isFirst = true;
		state = State.Holizontality;
		
		Vector2 startPos = transform.position;
		
		for(int i = 0; i < partsNum;i ++)
		{
			PartsInfo p = new PartsInfo();
			
			// Example: partsNum 4 gives angles of 0, 90, 180 and 270 degrees.
			p.angle = (360.0f / partsNum) * i;
			p.go = (GameObject)GameObject.Instantiate( prefab, Vector2.zero, Quaternion.identity);
			p.go.transform.parent = transform;
			
			p.go.transform.position = startPos + new Vector2(radius * Mathf.Cos (p.angle/180.0f * Mathf.PI), radius * Mathf.Sin (p.angle/180.0f * Mathf.PI));
			
			partsList.Add(p);
		}
	}

	// Update is called once per frame
	void Update () {
		
		if(!IsUpdate())
			return;
		
		if(isFirst)
		{
			// Start x is taken at activation, not at spawn, so interval measures distance
			// travelled while active.
			startPosX = transform.position.x;
			isFirst = false;
		}
		
		switch(state)
		{
		case State.Holizontality:

			float distance = Time.deltaTime * speed;
			Vector2 pos = transform.position;
			pos -= new Vector2(distance, 0);
			transform.position = pos;
			
			if(startPosX - pos.x > interval)
			{
				state = State.Burst;
				
				foreach(PartsInfo p in partsList)
				{
					// Mirrors the x scale of the parts on the right side of the ring, the ones
					// that will fly rightwards; parts at exactly 90 or 270 degrees are left
					// unchanged.
					if(p.angle < 90.0f || p.angle > 270.0f)
					{
						Vector3 localScale = p.go.transform.localScale;
						p.go.transform.localScale = new Vector3(-localScale.x, localScale.y);
					}
				}
			}
			break;
			
		case State.Burst:

			// The parent stops in this state, and only the children move, each at burstSpeed units
			// per second.
			float t = Time.deltaTime * burstSpeed;
			
			foreach(PartsInfo p in partsList)
			{
				Vector2 partPos = p.go.transform.position;
				partPos += new Vector2(t * Mathf.Cos (p.angle/180.0f * Mathf.PI), t * Mathf.Sin (p.angle/180.0f * Mathf.PI));
				p.go.transform.position = partPos;
			}
			
			break;
		default: break;
		}
	}
}
