/*
 * Per-frame movement for the tutorial character. It builds a velocity from input and character
 * state, adds it to the position, and clamps against a ceiling, the ground beneath and the
 * camera's horizontal bounds. Horizontal speed uses float, dive or fall constants; vertical speed
 * is chosen among dive, fall, a post-dive resistance phase and a wind-driven float. The resistance
 * flags link a dive or fall to the slowdown after it, and floatingIdle reports when the character
 * rests at WIND_AREA_HEIGHT.
 */
using UnityEngine;

public class TutorialCharacterMovement : MonoBehaviour {

	//
	// Character control constants
	//
	public float CEILING_HEIGHT;
	public float WIND_AREA_HEIGHT;
	public float ACCELERATION_X_FLOAT;
	public float DECELERATION_X_FLOAT;
	public float MAX_VELOCITY_X_FLOAT;
	public float ACCELERATION_X_DIVE;
	public float DECELERATION_X_DIVE;
	public float MAX_VELOCITY_X_DIVE;
	public float ACCELERATION_X_FALL;
	public float DECELERATION_X_FALL;
	public float MAX_VELOCITY_X_FALL;
	public float ACCELERATION_Y_WIND_BOTTOM;
	public float ACCELERATION_Y_WIND_TOP;
	public float MAX_VELOCITY_Y_WIND_BOTTOM;
	public float MAX_VELOCITY_Y_WIND_TOP;
	public float ACCELERATION_Y_DESCENT;
	public float MAX_VELOCITY_Y_DESCENT;
	public float ACCELERATION_Y_DIVE_BOTTOM;
	public float ACCELERATION_Y_DIVE_TOP;
	public float MAX_VELOCITY_Y_DIVE_BOTTOM;
	public float MAX_VELOCITY_Y_DIVE_TOP;
	public float ACCELERATION_Y_FALL;
	public float MAX_VELOCITY_Y_FALL;
	public float MAX_RESISTANCE_MS;
	public float MIN_RESISTANCE_MS;
	public float INITIAL_RESISTANCE_MODIFIER;
	public float CONTINUOUS_RESISTANCE_MODIFIER;

	private Transform rootTr;
	private CharacterInput characterInput;
	private Camera mainCamera;

	/// <summary>
	/// Velocity is in world units per frame and is added straight to the position in Update.
	/// </summary>
	private Vector3 currentVelocity;
	private bool floatingIdle;

	private int GROUND_COLLISION_LAYER;

	/// <summary>
	/// initResistance is armed by a dive or fall and consumed on the first resistance frame;
	/// applyingResistance stays true until resistanceT reaches 1.
	/// </summary>
	private bool initResistance;
	private bool applyingResistance;
	private float resistanceMs;
	private float resistanceT;

	public Vector3 CurrentVelocity {
		get {
			return currentVelocity;
		}
	}

	public bool FloatingIdle {
		get {
			return floatingIdle;
		}
	}
	
	public void Start() {
		rootTr = transform;
		characterInput = GetComponent<CharacterInput>();
		mainCamera = Camera.main;
		GROUND_COLLISION_LAYER = LayerMask.NameToLayer("Ground");
		// Widens the ceiling for screens narrower than 16:9 by half the extra height: at 4:3 a
		// ceiling C becomes about 1.167 C, and at 16:9 it is unchanged. The public field is
		// overwritten, so its serialized value is the 16:9 value.
		CEILING_HEIGHT = CEILING_HEIGHT + ((1.7777778f / SceneManager.ScreenAspectRatio) * CEILING_HEIGHT - CEILING_HEIGHT) / 2f;
	}

	public void Update() {
		// Gameplay hasn't officially started, pause character's input / movement
		if (!isUpdatable()) {
			return;
		}

		Vector3 newPosition;
		Vector3 newVelocity = currentVelocity;
		
		// Stop X / Y-axis movement during hit + dead
		if (isStopped()) {
			newPosition = rootTr.position;
			newVelocity = Vector3.zero;
		// Movement is enabled for: Float, Diving, Falling
		} else {
			// Update horizontally
			bool falling = isFalling();
			// Falling overrides dive input, so dive constants never apply while falling.
			bool diving = falling ? false : characterInput.Diving();
			updateX(ref newVelocity, diving, falling);
			
			// Update vertically
			updateY(ref newVelocity, diving, falling);
			
			// Calculate translation (but not actual position) w/ clamping
			newPosition = rootTr.position + newVelocity;
			// Hitting the ceiling halves vertical speed instead of zeroing it, so upward speed
			// decays over several frames.
			if (newPosition.y > CEILING_HEIGHT) {
				newPosition.y = CEILING_HEIGHT;
				newVelocity.y = newVelocity.y / 2f;
			}
			
			// If not falling -> Map position to terrain's height
			if (!falling) {
				float terrainPoint = getGroundPoint(newPosition);
				if (newPosition.y < terrainPoint) {
					newPosition.y = terrainPoint;
					newVelocity.y = 0f;
				}
			}
		}

		// Camera pan X (Lose control of horizontal movement)
		float leftViewBound = -(mainCamera.orthographicSize * SceneManager.ScreenAspectRatio) + 1f;
		float rightViewBound = (mainCamera.orthographicSize * SceneManager.ScreenAspectRatio) - 1f;
		if (newPosition.x > rightViewBound) {
			newPosition.x = rightViewBound;
		} else if (newPosition.x < leftViewBound) {
			newPosition.x = leftViewBound;
		}
		
		// Memoize velocity & apply transform
		currentVelocity = newVelocity;
		rootTr.position = newPosition;
	}

	protected virtual bool isUpdatable() {
		return TutorialManager.Instance.IsUpdatable();
	}

	protected virtual bool isStopped() {
		return TutorialCharacter.Instance.CharacterState == TutorialCharacter.State.HIT ||
		       TutorialCharacter.Instance.CharacterState == TutorialCharacter.State.DEAD;
	}

	protected virtual bool isFalling() {
		return TutorialCharacter.Instance.CharacterState == TutorialCharacter.State.FALLING;
	}

	/// <summary>
	/// With no input, velocity moves toward zero by the deceleration per frame without crossing it;
	/// with input, adjustVelocityBounds pushes it toward the signed max speed for the current mode.
	/// </summary>
	private void updateX(ref Vector3 velocity, bool diving, bool falling) {
		float acceleration = diving ? ACCELERATION_X_DIVE : falling ? ACCELERATION_X_FALL : ACCELERATION_X_FLOAT;
		float deceleration = diving ? DECELERATION_X_DIVE : falling ? DECELERATION_X_FALL : DECELERATION_X_FLOAT;
		float maxVelocity = diving ? MAX_VELOCITY_X_DIVE : falling ? MAX_VELOCITY_X_FALL : MAX_VELOCITY_X_FLOAT;
		int inputX = characterInput.MovementInputX();
		
		// Input unpressed and character is moving: decelarate
		if (inputX == 0 && velocity.x != 0) {
			int dir = (int)Mathf.Sign(velocity.x);
			float decelerationFrameDelta = deceleration * SceneManager.FrameDelayRate;
			if (dir > 0) {
				velocity.x = velocity.x - decelerationFrameDelta;
				if (velocity.x < 0) {
					velocity.x = 0;
				}
			} else if (dir < 0) {
				velocity.x = velocity.x + decelerationFrameDelta;
				if (velocity.x > 0) {
					velocity.x = 0;
				}
			}
		// Input pressed + character not yet at max speed: accelerate
		} else {
			// No input with zero velocity also lands here; the delta is 0 and velocity stays 0.
			float accelerationFrameDelta = acceleration * inputX * SceneManager.FrameDelayRate;
			if (accelerationFrameDelta < 0) {
				adjustVelocityBounds(ref velocity.x, accelerationFrameDelta, -maxVelocity);
			} else {
				adjustVelocityBounds(ref velocity.x, accelerationFrameDelta, maxVelocity);
			}
		}
	}

	/// <summary>
	/// Entering a dive or fall arms resistance once. When neither holds, resistance runs to
	/// completion before normal floating resumes. floatingIdle is cleared in every branch except
	/// float, which is the only one that can set it.
	/// </summary>
	private void updateY(ref Vector3 velocity, bool diving, bool falling) {
		if (diving) {
			updateYDive(ref velocity);

			if (!initResistance) {
				initResistance = true;
				applyingResistance = true;
			}
			if (floatingIdle) {
				floatingIdle = false;
			}
		} else if (falling) {
			updateYFall(ref velocity);

			if (!initResistance) {
				initResistance = true;
				applyingResistance = true;
			}
			if (floatingIdle) {
				floatingIdle = false;
			}
		} else if (applyingResistance) {
			updateYResistance(ref velocity);
			if (floatingIdle) {
				floatingIdle = false;
			}
		} else {
			updateYFloat(ref velocity);
		}
	}

	private void updateYFloat(ref Vector3 velocity) {
		float posY = rootTr.position.y;
		float acceleration = 0f;
		float maxVelocity = 0f;
		
		// Do nothing
		if (posY == WIND_AREA_HEIGHT) {
			return;
		// Wind area
		} else if (posY <= WIND_AREA_HEIGHT) {
			// 0 (Top of Wind area) <-> 1 (Bottom of Wind area)
			float multiplier = Mathf.Pow(1f - (posY / WIND_AREA_HEIGHT), 2f);
			
			acceleration = (ACCELERATION_Y_WIND_TOP + (ACCELERATION_Y_WIND_BOTTOM - ACCELERATION_Y_WIND_TOP) * multiplier) * SceneManager.FrameDelayRate;
			maxVelocity = MAX_VELOCITY_Y_WIND_TOP + (MAX_VELOCITY_Y_WIND_BOTTOM - MAX_VELOCITY_Y_WIND_TOP) * multiplier;
		} else {
			acceleration = -ACCELERATION_Y_DESCENT * SceneManager.FrameDelayRate;
		}
		
		// A negative result uses the descent cap as its bound; otherwise the interpolated wind cap
		// is used.
		if (acceleration < 0) {
			adjustVelocityBounds(ref velocity.y, acceleration, -MAX_VELOCITY_Y_DESCENT);
		} else {
			adjustVelocityBounds(ref velocity.y, acceleration, maxVelocity);
		}
		
		// A descent from above that would cross the boundary this frame snaps the position to
		// WIND_AREA_HEIGHT, stops vertical motion and marks idle floating. Update adds velocity to
		// rootTr.position after this, so the snap holds. Descents faster than the descent cap are
		// not caught.
		if (posY >= WIND_AREA_HEIGHT && velocity.y < 0 && velocity.y >= -MAX_VELOCITY_Y_DESCENT && posY + velocity.y < WIND_AREA_HEIGHT) {
			Vector3 adjust = rootTr.position;
			adjust.y = WIND_AREA_HEIGHT;
			rootTr.position = adjust;
			velocity.y = 0f;
			floatingIdle = true;
		}
	}

	/// <summary>
	/// Diving accelerates downward. Inside the wind area the acceleration and cap blend from the
	/// TOP values at the boundary to the BOTTOM values at y 0 with the same squared multiplier as
	/// floating; above it the TOP values apply.
	/// </summary>
	private void updateYDive(ref Vector3 velocity) {
		float posY = rootTr.position.y;
		float acceleration = 0f;
		float maxVelocity = 0f;
	
		// Wind area
		if (posY <= WIND_AREA_HEIGHT) {
			// 0 (Top of Wind area) <-> 1 (Bottom of Wind area)
			float multiplier = Mathf.Pow(1f - (posY / WIND_AREA_HEIGHT), 2f);

			acceleration = -(ACCELERATION_Y_DIVE_TOP - (ACCELERATION_Y_DIVE_TOP - ACCELERATION_Y_DIVE_BOTTOM) * multiplier) * SceneManager.FrameDelayRate;
			maxVelocity = MAX_VELOCITY_Y_DIVE_TOP - (MAX_VELOCITY_Y_DIVE_TOP - MAX_VELOCITY_Y_DIVE_BOTTOM) * multiplier;
		} else {
			acceleration = -ACCELERATION_Y_DIVE_TOP * SceneManager.FrameDelayRate;
			maxVelocity = MAX_VELOCITY_Y_DIVE_TOP;
		}
		
		if (acceleration < 0) {
			adjustVelocityBounds(ref velocity.y, acceleration, -maxVelocity);
		} else {
			adjustVelocityBounds(ref velocity.y, acceleration, maxVelocity);
		}
	}

	/// <summary>
	/// Constant downward acceleration capped at MAX_VELOCITY_Y_FALL, independent of height.
	/// </summary>
	private void updateYFall(ref Vector3 velocity) {
		float acceleration = -ACCELERATION_Y_FALL * SceneManager.FrameDelayRate;
		float maxVelocity = MAX_VELOCITY_Y_FALL;
		
		if (acceleration < 0) {
			adjustVelocityBounds(ref velocity.y, acceleration, -maxVelocity);
		} else {
			adjustVelocityBounds(ref velocity.y, acceleration, maxVelocity);
		}
	}

	/// <summary>
	/// The first frame sets the duration from the entry speed: with MIN 200, MAX 600 and a speed
	/// half of MAX_VELOCITY_Y_DIVE_TOP it gives 400 ms. Velocity is then scaled once by the initial
	/// modifier and each frame by the continuous modifier until resistanceT reaches 1, when it is
	/// zeroed. The ratio is not capped at 1, so entry speeds above the dive cap lengthen the
	/// duration further.
	/// </summary>
	private void updateYResistance(ref Vector3 velocity) {
		if (initResistance) {
			float velocityModifier = Mathf.Abs(velocity.y / MAX_VELOCITY_Y_DIVE_TOP);
			resistanceMs = MIN_RESISTANCE_MS + (MAX_RESISTANCE_MS - MIN_RESISTANCE_MS) * velocityModifier;
			resistanceT = 0f;
			initResistance = false;
			velocity.y = velocity.y * INITIAL_RESISTANCE_MODIFIER;
		}
		
		if (resistanceT < 1f) {
			resistanceT = resistanceT + SceneManager.DtMs / resistanceMs;
			if (resistanceT < 1f) {
				velocity.y = velocity.y * CONTINUOUS_RESISTANCE_MODIFIER;
			} else {
				velocity.y = 0f;
				applyingResistance = false;
			}
		}
	}

	/// <summary>
	/// Moves velocity by the acceleration toward the bound and never past it. With bound -5 and
	/// acceleration -1: -3 becomes -4, -4.5 clamps to -5, and -8 becomes -7, so speeds beyond the
	/// cap shrink back at the same rate.
	/// </summary>
	private void adjustVelocityBounds(ref float velocity, float acceleration, float bounds) {
		if (Mathf.Sign(bounds) < 0) {
			if (velocity < bounds) {
				velocity = velocity - acceleration;
				if (velocity > bounds) {
					velocity = bounds;
				}
			} else {
				velocity = velocity + acceleration;
				if (velocity < bounds) {
					velocity = bounds;
				}
			}
		} else {
			if (velocity > bounds) {
				velocity = velocity - acceleration;
				if (velocity < bounds) {
					velocity = bounds;
				}
			} else {
				velocity = velocity + acceleration;
				if (velocity > bounds) {
					velocity = bounds;
				}
			}
		}
	}

	/// <summary>
	/// Casts 100 units straight down against only the Ground layer; with no hit, the position's own
	/// y is used. The result is raised by 0.575 in both cases.
	/// </summary>
	private float getGroundPoint(Vector3 position) {
		float terrainY = position.y;
		
		RaycastHit2D hit = Physics2D.Raycast(position, -Vector2.up, 100f, 1 << GROUND_COLLISION_LAYER);

		if (hit) {
			terrainY = hit.point.y;
		}
		
		return terrainY + 0.57500f;
	}
}
