/*
 * Once active, starts an endless GoKit loop that eases the local position to movePos and then to
 * -movePos, each leg taking time seconds. The second leg's onComplete calls setGoTween again to
 * build and play a fresh chain.
 */
using UnityEngine;

public class GimmickRepetitive : GimmickBase {
	
	[SerializeField] private float movement = 2.0f;
	[SerializeField] private float time = 2.0f;
	
	[SerializeField] private MoveType moveType;
	public enum MoveType{ Holizontality, Verticality }
	
	private Vector2 movePos;
	private bool isGoTween;
	
	private GoTweenChain goTweenChain;
	
	// Update is called once per frame
	void Update () {
		
		if(!IsUpdate())
			return;
		
		if(isGoTween)
			return;
		
		isGoTween = true;
		setGoTween(null);
	}
	
	public override void Start ()
	{
		base.Start();
		
		if(moveType == MoveType.Holizontality)
		{
			// These are absolute local targets, so the object swings around its parent's origin;
			// for example, horizontal movement 2 alternates between x 2 and x -2.
			movePos = new Vector2(movement, 0.0f);
		}
		else
		{
			movePos = new Vector2(0.0f, movement);
		}
	}
	
	private void setGoTween(AbstractGoTween tween)
	{
		var tweenA = new GoTween( transform, time, new GoTweenConfig().localPosition(movePos).setEaseType( GoEaseType.QuadInOut ) );

		var tweenB = new GoTween( transform, time, 
				new GoTweenConfig().localPosition(-movePos).setEaseType( GoEaseType.QuadInOut ).
				onComplete(setGoTween)
			);
		
		// The old chain is destroyed before each rebuild so only one chain drives the transform;
		// OnDestroy does the same when the object is removed.
		if ( goTweenChain != null ) goTweenChain.destroy();
		goTweenChain = new GoTweenChain().append(tweenA).append(tweenB);
		goTweenChain.play();
	}
	
	void OnDestroy()
	{
		if ( goTweenChain != null ) goTweenChain.destroy();
	}
}
