/*
 * Steps a gimmick left or up without end once it may update: each chain eases one step, waits
 * stayTime, eases a second step, and rebuilds itself from its completion callback.
 */
using UnityEngine;

public class GimmickStay : GimmickBase
{
    /// <summary>移動タイプ</summary>
    public enum MoveType
    {
        Holizontality,//横
        Verticality,//縦
    }

    [SerializeField]
    private MoveType moveType;
    [SerializeField]
    // 移動時間
    private float time = 2.0f;
    [SerializeField]
    // stayする時間
    private float stayTime = 1.0f;
    [SerializeField]
    // 移動距離
    private float movement = 2.0f;

    // 目的の場所
    private Vector2 movePos;
    // 動いてるかどうか
    private bool isGoTween;

    // 動きの設定
    private GoTweenChain goTweenChain;

    // Update is called once per frame
    void Update()
    {
        // Runs once, on the first updatable frame; isGoTween keeps it from starting again.
        if (!IsUpdate() || isGoTween) return;
        isGoTween = true;
        // The step is divided by the x scale only this once: movement 2 at scale 2 gives steps of
        // 1.
        movement = movement / transform.localScale.x;
        movePos = new Vector2();
        // tween
        this.setGoTween(null);
    }

    /// <summary>Tweenの開始</summary>
    /// <param name="tween">tweenの引数</param>
    private void setGoTween(AbstractGoTween tween)
    {
        Vector2 moveAmount = new Vector2();
        if (this.moveType == MoveType.Holizontality)
        {
            // Each call moves movePos two steps along: with movement 2, (0,0) becomes (-4,0). The
            // first tween stops one step along, at (-2,0).
            moveAmount = movePos - new Vector2(movement, 0);
            movePos = moveAmount - new Vector2(movement, 0);
        }
        else
        {
            // The vertical case steps upward the same way, e.g. (0,2) then (0,4) on the first
            // call.
            moveAmount = movePos + new Vector2(0, movement);
            movePos = moveAmount + new Vector2(0, movement);
        }

        //最初の位置調整
        var preTween = new GoTween(
            this.transform,
            time,
            new GoTweenConfig().localPosition(moveAmount).setEaseType(GoEaseType.QuadOut)
            );

        // Its completion calls setGoTween again, so there is no wait between one cycle's second
        // step and the next cycle's first.
        var tween1 = new GoTween(
            this.transform,
            time,
            new GoTweenConfig().localPosition(movePos).setEaseType(GoEaseType.QuadOut)
            .onComplete(this.setGoTween)
            );

        // GoTweenChainを通して実行することで戻すときもSmoothTypeが一緒になる
        if (this.goTweenChain != null) this.goTweenChain.destroy();
        goTweenChain = new GoTweenChain().append(preTween);
        goTweenChain.appendDelay(this.stayTime).append(tween1);

        //自動再生
        goTweenChain.play();
    }

    /// <summary>
    /// The chain is destroyed with the object so it stops driving this transform.
    /// </summary>
    void OnDestroy()
    {
        if (this.goTweenChain != null) this.goTweenChain.destroy();
    }
}
