/*
 * Swings a gimmick over the top of a half circle of the given radius, from where it is on its
 * first updatable frame to 2 × radius left (Rihgt) or right (Left), then disables it.
 */
using UnityEngine;
/// <summary>
/// 左右に動きながら回転するギミック
/// 折り返し地点がある
/// </summary>
public class GimmickThrowing : GimmickBase
{
    public enum Direction
    {
        Rihgt,//右から左
        Left,//左から右
    }
    [SerializeField]
    private Direction direction;
    [SerializeField]
    private float speed = 2;
    [SerializeField]
    private float radius = 2;
    [SerializeField]
    private bool isRotate = false;
    private float angle = 0;

    private Vector2 startPos;
    private bool isFirst;
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        isFirst = true;
        // A GimmickThrowingEx on the same object overrides speed and radius.
        GimmickThrowingEx throwingEx = this.gameObject.GetComponent<GimmickThrowingEx>();

        if (throwingEx != null)
        {
            speed = throwingEx.speed;
            radius = throwingEx.radius;
        }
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

        //上限は1周2秒
        float addAngle = 360.0f / 2 / speed;
        Vector3 pos = transform.position;
        // addAngle is 180 / speed degrees per second, so the half circle takes speed seconds: 2
        // seconds at speed 2.
        switch (direction)
        {
            case Direction.Left:
                angle += addAngle * Time.deltaTime;
                // The circle's centre is radius right of startPos. At 0° the object sits at
                // startPos; at 180° it sits 2 × radius to the right, after passing over the top.
                pos = new Vector3(startPos.x + radius, startPos.y, 0) + new Vector3(-radius * Mathf.Cos(angle / 180 * Mathf.PI), radius * Mathf.Sin(angle / 180 * Mathf.PI), 0);
                break;
            case Direction.Rihgt:
                angle += addAngle * Time.deltaTime;
                // Mirror of the Left case: the centre is radius left of startPos.
                pos = new Vector3(startPos.x - radius, startPos.y, 0) + new Vector3(radius * Mathf.Cos(angle / 180 * Mathf.PI), radius * Mathf.Sin(angle / 180 * Mathf.PI), 0);
                break;
        }

        // isRotate spins the object 360° per second; otherwise its z rotation equals the angle
        // travelled.
        if (isRotate)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, transform.rotation.eulerAngles.z + 360 * Time.deltaTime));
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }

        transform.position = pos;

        // Past 180° the component disables itself, leaving the gimmick near the far end of the
        // arc.
        if (angle > 180 || angle < 0)
        {
            this.enabled = false;
        }
    }
}
