/*
 * Repeatedly moves a gimmick to local height movement with an elastic ease over time seconds, then
 * to minus movement in half that time, rebuilding the chain from the last tween's completion.
 */
using UnityEngine;

public class GimmickVerticalPiston : GimmickBase
{
    [SerializeField]
    // 移動時間
    private float time = 2.0f;
    [SerializeField]
    // 移動距離
    private float movement = 2.0f;


    private GoTweenChain goTweenChain;

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        this.setGoTween(null);
    }

    /// <summary>Tweenの開始</summary>
    /// <param name="tween">tweenの引数</param>
    private void setGoTween(AbstractGoTween tween)
    {
        // Each cycle swings between local y = movement and y = -movement, e.g. 2 and -2, a 4-unit
        // drop.
        var tween1 = new GoTween(
            this.transform,
            time,
            new GoTweenConfig().localPosition(new Vector2(0.0f, this.movement)).setEaseType(GoEaseType.ElasticOut)
            );

        //はねたら早く落ちるよーってやつ
        var tween2 = new GoTween(
            this.transform,
            time / 2,
            new GoTweenConfig().localPosition(new Vector2(0.0f, -this.movement)).onComplete(this.setGoTween)
            );

        if (this.goTweenChain != null) this.goTweenChain.destroy();
        goTweenChain = new GoTweenChain().append(tween1).append(tween2);

        //自動再生
        goTweenChain.play();
    }

    void OnDestroy()
    {
        if (this.goTweenChain != null) this.goTweenChain.destroy();
    }
}
