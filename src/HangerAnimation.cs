/*
 * Plays the hanger's Spine animation to match its state: the non-looping damaged clip while the
 * hanger is in HIT, otherwise the looping carried clip, with no switching while the game is not
 * updatable.
 */
using UnityEngine;

public class HangerAnimation : MonoBehaviour
{
    private enum AnimState
    {
        IDLE,
        HIT,
    }
    private const string IDLE = "carried";
    private const string HIT = "damaged";

    private SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// Starts as IDLE, so idle() sets nothing until a hit has played once.
    /// </summary>
    private AnimState state;

    // Use this for initialization
    public void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }
	
    // Update is called once per frame
    public void Update()
    {
        if (!GameManager.Instance.IsUpdatable())
            return;

        if (Hanger.Instance.HangerState == Hanger.State.HIT)
        {
            hit();
        }
        else
        {
            idle();
        }
    }

    private void hit()
    {
        if (state == AnimState.HIT)
            return;

        state = AnimState.HIT;
        skeletonAnimation.state.SetAnimation(0, HIT, false);
    }

    private void idle()
    {
        if (state == AnimState.IDLE)
            return;

        state = AnimState.IDLE;
        skeletonAnimation.state.SetAnimation(0, IDLE, true);
    }
}
