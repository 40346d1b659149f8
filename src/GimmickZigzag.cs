/*
 * Moves a gimmick left at speed units per second while bobbing up and down around the height it
 * had on its first updatable frame.
 */
using UnityEngine;
/// <summary>
/// 縦に動きながら左から戻ってくる
/// 左からはないようにしないといけない
/// </summary>
public class GimmickZigzag : GimmickBase
{
    [SerializeField]
    private float speed = 2;
    [SerializeField]
    private float turnTime = 2;

    [SerializeField]
    private float radius = 2;

    private float angle = 45;

    private Vector2 startPos;
    private bool isFirst;
    private bool isUp;
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        isFirst = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsUpdate())
        {
            return;
        }

        if (isFirst)
        {
            startPos = transform.position;
            isFirst = false;
        }
        //転回するまでの角度の増分算出　2秒1周期で送ってくる
        float addAngle = 360.0f / 2 / turnTime;
        Vector3 pos = transform.position;

        //進む方向に調整して座標算出
        angle += addAngle * Time.deltaTime;
        // y is startPos.y minus radius times sin(angle); angle gains 180 / turnTime degrees per
        // second from a start of 45°, so with turnTime 2 one full swing of ±radius takes 4
        // seconds.
        transform.position = new Vector3(pos.x, startPos.y, 0) - new Vector3(Time.deltaTime * speed, radius * Mathf.Sin(angle / 180 * Mathf.PI), 0);

        if (angle > 360)
        {
            angle -= 360;
        }
    }
}
