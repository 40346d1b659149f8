/*
 * Visual effects for the character sprite. A flashing coroutine toggles the mesh renderer every
 * 100 ms. An idle bob moves the local y toward +0.3 or -0.3 while the movement script reports
 * floating idle. Bob coroutines chain: each one ends by starting the next swing or a revert to 0,
 * and the bobbing flag stops Update from starting a second chain.
 */
using UnityEngine;
using System.Collections;

public class TutorialCharacterSprite : MonoBehaviour {

	public float BOB_DURATION_MS;
	public float BOB_REVERT_DURATION_MS;

	private Transform rootTr;
	private MeshRenderer meshRenderer;
	private GameObject energyIndicator;
	private TutorialCharacterMovement characterMovement;

	private bool flashing;
	private bool bobbing;

	public void Start() {
		rootTr = transform;
		characterMovement = transform.parent.GetComponent<TutorialCharacterMovement>();
		meshRenderer = GetComponent<MeshRenderer>();
		energyIndicator = transform.FindChild("EnergyIndicator").gameObject;
	}

	public void Update() {
		// Gameplay hasn't officially started, pause character's sprite updates
		if (!TutorialManager.Instance.IsUpdatable()) {
			return;
		}
		
		// Check if character is bobbing
		if (characterMovement.FloatingIdle && !bobbing) {
			// Below the parent it bobs up, at or above it bobs down.
			bob((rootTr.localPosition.y < 0) ? 1 : -1);
		}
	}

	/// <summary>
	/// Setting it false lets the running coroutine exit on its next frame and restore the renderer
	/// and glow.
	/// </summary>
	public void SetFlashing(bool on) {
		flashing = on;
		if (on) {
			StartCoroutine(flashCoroutine());
		}
	}

	private IEnumerator flashCoroutine() {
		float ms = 0f;
		meshRenderer.enabled = false;
		SetGlowActive(false);
		bool on = false;
		
		while (flashing) {
			ms = ms + SceneManager.DtMs;
			if (ms >= 100f) {
				on = !on;
				meshRenderer.enabled = on;
				ms = 0f;
			}
			
			yield return null;
		}
		
		meshRenderer.enabled = true;
		SetGlowActive(true);
	}

	public void SetGlowActive(bool active) {
		energyIndicator.SetActive(active);
	}

	private void bob(int direction) {
		StartCoroutine(bobCoroutine(direction));
	}

	private IEnumerator bobCoroutine(int direction) {
		// Direction 0 reverts to the rest position and clears bobbing, so a fresh bob can start
		// once idle resumes.
		bobbing = direction == 0 ? false : true;
		
		float t = 0f;
		float elapsed = 0f;
		float yTo = 0f;
		if (direction == 1) {
			yTo = 0.30f;
		} else if (direction == -1) {
			yTo = -0.30f;
		}
		float yFrom = rootTr.localPosition.y;
		// Swing time scales with distance over the full 0.6 span: from 0 to 0.3 takes half of
		// BOB_DURATION_MS. A revert always takes BOB_REVERT_DURATION_MS.
		float duration = yTo == 0f ? BOB_REVERT_DURATION_MS : BOB_DURATION_MS * (Mathf.Abs(yTo - yFrom) / 0.6f);
		
		bool floatingIdle = characterMovement.FloatingIdle;
		
		// Half a sine period spans duration, so v eases from 0 to 1; e.g. at 500 ms the wavelength
		// is 2π per second, and v is 0.5 at 250 ms and 1 at 500 ms.
		float wavelength = (1000f / duration) * Mathf.PI;
		
		while (t < 1f) {
			floatingIdle = characterMovement.FloatingIdle;

			// Each branch starts its replacement coroutine before exiting, unless Update has already
			// started one, so only one bob runs at a time. Leaving the playing state stops the bob in
			// place and clears bobbing, so Update starts a new one once play resumes.
			if (!TutorialManager.Instance.IsUpdatable()) {
				bobbing = false;
				yield break;
			} else if (direction == 0 && floatingIdle) {
				if (!bobbing) {
					bob((rootTr.localPosition.y < 0) ? 1 : -1);
				}
				yield break;
			} else if (direction != 0 && !floatingIdle) {
				bob(0);
				yield break;
			}
			
			// 0f -> 1f
			elapsed = elapsed + SceneManager.DtMs;
			t = t + SceneManager.DtMs / duration;
			
			float v = Mathf.Sin((elapsed / 1000f) * wavelength - (Mathf.PI / 2f)) * 0.5f + 0.5f;
			
			float y = Mathf.Lerp(yFrom, yTo, v);
			Vector3 pos = rootTr.localPosition;
			pos.y = y;
			rootTr.localPosition = pos;
			
			yield return null;
		}
		
		// Snaps to the exact target, because the last sine step can stop short of it or pass it.
		Vector3 finalPos = rootTr.localPosition;
		finalPos.y = yTo;
		rootTr.localPosition = finalPos;
	
		// A finished swing starts the opposite swing while idle, or a revert otherwise; a finished
		// revert starts a bob only if none is already running.
		floatingIdle = characterMovement.FloatingIdle;
		if (TutorialManager.Instance.IsUpdatable()) {
			if (direction != 0) {
				if (floatingIdle) {
					bob((direction < 0) ? 1 : -1);
				} else {
					bob(0);
				}
			} else if (floatingIdle && !bobbing) {
				bob((rootTr.localPosition.y < 0) ? 1 : -1);
			}
		}
	}

}
