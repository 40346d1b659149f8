/*
 * Runs the carried hanger's state and tilt. While falling it drops the whole hierarchy each frame
 * and dies below y -2; otherwise it turns the root toward an angle taken from the character's
 * horizontal velocity. It also passes crashes on only in the normal state and flashes the mesh
 * while invincible.
 */
using UnityEngine;
using System.Collections;

public class Hanger : MonoBehaviour
{
    public enum State
    {
		NORMAL,
		HIT,
        INVINCIBLE,
        FALLING,
        DEAD
    }

    public float FALL_VELOCITY;

    private MeshRenderer meshRenderer;
    private BoneComponent jointAttachment;
    private State state;
    private Transform rootTr;

    private static Hanger instance;

    public CharacterMovement charaMove;

    private float targetRot;
    public float MAX_ROTATION_FRONT = 20;
    public float MAX_ROTATION_BACK = 30;

    public float ROT_ACC = 20;

    private Quaternion currentRot = Quaternion.identity;

	public State HangerState
	{
		get { return state; }
	}

    public static Hanger Instance
    {
        get { return instance; }
    }

    public void Awake()
    {
        if (!instance)
			instance = this;
    }

    public void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        rootTr = transform.root;
        jointAttachment = rootTr.GetComponent<BoneComponent>();
        charaMove = Character.Instance.GetComponent<CharacterMovement>();
    }

    public void Update()
    {
        if (state == State.FALLING)
        {
            // The drop is a fixed step per frame, not scaled by frame time.
            rootTr.position += Vector3.down * FALL_VELOCITY;
            if (rootTr.position.y < -2f)
                Die();
        }
        else
        {
            if (charaMove)
            {
				// Velocity is divided by the current mode's limit, diving or floating, so it lies
				// in -1 to 1 while within that limit.
				if( Character.Instance.IsDiving() == true )
				{
					targetRot = -charaMove.CurrentVelocity.x / charaMove.MAX_VELOCITY_X_DIVE;
				}
				else
				{
					targetRot = -charaMove.CurrentVelocity.x / charaMove.MAX_VELOCITY_X_FLOAT;
				}

                // Leftward velocity tilts by up to the front limit, rightward by the back: moving
                // right at full float speed with MAX_ROTATION_BACK 30 gives -30°.
                if (targetRot > 0)
                {
                    targetRot *= MAX_ROTATION_FRONT;
                }
                else
                {
                    targetRot *= MAX_ROTATION_BACK;
                }

                Quaternion tempRot = Quaternion.Euler(0, 0, targetRot);
                // Turns at most ROT_ACC degrees per second toward the target.
                currentRot = Quaternion.RotateTowards(rootTr.transform.rotation, tempRot, ROT_ACC * Time.deltaTime);

                rootTr.transform.rotation = currentRot;
            }
        }
    }

    public void SetInvincibility(bool invincible)
    {
        if (invincible)
        {
            state = State.INVINCIBLE;
            // Each call with true starts another flash coroutine; each runs until the state leaves
            // INVINCIBLE.
            StartCoroutine(flashCoroutine());
        }
        else
        {
            state = State.NORMAL;
        }
    }

    public void Crash(bool isGroundCollision)
    {
        // HIT, INVINCIBLE, FALLING and DEAD all ignore crashes.
        if (state != State.NORMAL)
            return;

        Character.Instance.Crash(isGroundCollision);
    }
    

    public void Hit()
    {
        state = State.HIT;
    }

    public void Fall()
    {
        state = State.FALLING;
        jointAttachment.enabled = false;
    }

    public void Die()
    {
        state = State.DEAD;
    }

    IEnumerator flashCoroutine()
    {
        float ms = 0.0f;
        meshRenderer.enabled = false;
        bool on = false;
        // Starts hidden, toggles the mesh every 100 ms of SceneManager time and leaves it visible
        // when invincibility ends.
        while (state == State.INVINCIBLE)
        {
            ms += SceneManager.DtMs;

            if (ms >= 100.0f)
            {
                on = !on;

                meshRenderer.enabled = on;
                ms = 0.0f;
            }
            yield return null;
        }
        meshRenderer.enabled = true;
    }
}
