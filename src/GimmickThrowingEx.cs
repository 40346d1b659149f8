/*
 * Per-object speed and radius that GimmickThrowing's Start copies over its own.
 */
using UnityEngine;

public class GimmickThrowingEx : MonoBehaviour
{
    public float speed = 1.5f;
    public float radius = 6.0f;
}
