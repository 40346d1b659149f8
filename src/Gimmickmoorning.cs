/*
 * Moves a gimmick left at speed, straight for straightMove units and then along a parabola bending
 * up or down, while spinning at 720° per second.
 */
using UnityEngine;

public class Gimmickmoorning : GimmickBase
{
    [SerializeField]
    private float speed = 4.0f;
    [SerializeField]
    private float straightMove = 2.0f;
    [SerializeField]
    private float curveStrong = 1.0f;
    [SerializeField]
    private bool up = true;
    private bool isFirst = true;

    private Vector2 startPos;

    private State state;

    private enum State
    {
        Straignt,
        Curve,
    }

    private float angle = 0;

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

        float dt = Time.deltaTime;
        Vector2 pos = transform.position;

        switch (state)
        {
            //左向き
            case State.Straignt:
                pos -= new Vector2(dt * speed, 0);
                //　中間位置を超えたら流す
                if (startPos.x - transform.position.x > straightMove)
                {
                    state = State.Curve;
                    this.startPos = transform.position;
                }
                break;
            //左向き流れ
            case State.Curve:
                pos.x -= dt * speed;
                // Height changes with the square of the distance from that origin: with
                // curveStrong 1, after 2 units left y is 4 above, or below when up is false.
                pos.y = (startPos.y) + ((startPos.x - pos.x) * (startPos.x - pos.x) * curveStrong) * (up ? 1 : -1);
                break;
        }
        angle += dt * 720;
        if (angle > 360) angle -= 360;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        transform.position = pos;

    }
}
