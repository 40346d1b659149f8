/*
 * On first activation, builds a one-shot GoKit tween chain. The object eases by movement in local
 * space, left or up, over time seconds. After a one-second delay it scales to double its x scale
 * over time seconds and then destroys itself. OnDestroy tears the chain down.
 */
using UnityEngine;

public class GimmickExplosion : GimmickBase {
	
	[SerializeField] private float time = 2.0f;
	[SerializeField] private float movement = 2.0f;
	[SerializeField] private MoveType moveType;
	public enum MoveType{ Holizontality, Verticality }
	
	private bool isGoTween;

	private GoTweenChain goTweenChain;

	// Update is called once per frame
	void Update () {
		
		if(!IsUpdate())
			return;
		
		if(isGoTween)
			return;
		
		isGoTween = true;
		
		// Runs only once because of isGoTween. Example: movement 2 at x scale 0.5 gives a local
		// offset of 4.
		movement /= transform.localScale.x;
		
		var position = (Vector2)transform.localPosition;

		if(moveType == MoveType.Holizontality)
		{
			position -= new Vector2(movement, 0.0f);
		}
		else
		{
			position += new Vector2(0.0f, movement);
		}

		var tweenPosition = new GoTween( transform, time, 
										new GoTweenConfig().localPosition(position).setEaseType( GoEaseType.QuadInOut ),
										null
									);
		
		// Both target axes are taken from the x scale, so a non-uniform scale ends up uniform.
		var tweenScale =	new GoTween( transform, time, 
										new GoTweenConfig().scale(new Vector2(transform.localScale.x * 2.0f, transform.localScale.x * 2.0f)).setEaseType(GoEaseType.QuadInOut).
										setDelay( 1.0f ).
										onComplete(tween => { Destroy ( gameObject ); }),
										null
									  );

		if ( goTweenChain != null ) goTweenChain.destroy();
		goTweenChain = new GoTweenChain().append(tweenPosition).append(tweenScale);
		goTweenChain.play();
	}
	
	void OnDestroy()
	{
		if ( goTweenChain != null ) goTweenChain.destroy();
	}
}
