/*
 * Each LateUpdate shows the closed umbrella aura while diving in play and the open one otherwise.
 * It then moves two transforms onto the umbrella_mark and torso_mark Spine bones.
 */
using UnityEngine;
using Spine;

public class TutorialEnergyIndicator : MonoBehaviour {

	public float MAX_SCALE_X;
	public float MAX_SCALE_Y;
	public float MAX_SCALE_T;
	public float MIN_SCALE;

	public SkeletonRenderer skeletonRenderer;
	public Bone boneU;
	public Bone boneT;
	public Transform trans_u;
	public MeshRenderer umbrellaAuraOpen;
	public MeshRenderer umbrellaAuraClosed;

	public Transform trans_t;
	public SpriteRenderer torsoRenderer;

	public TutorialCharacterInput input;
	
	private Transform cachedTransform;
	private Vector3 posVect = Vector3.zero;
	private Vector3 rotVect = Vector3.zero;
	private Quaternion rot = Quaternion.identity;

	private void Start() {
		boneU = skeletonRenderer.skeleton.FindBone("umbrella_mark");
		boneT = skeletonRenderer.skeleton.FindBone("torso_mark");
	}

	private void LateUpdate() {
		// Pausing or any other non-playing state always shows the open aura, even with dive input
		// held.
		if (input.Diving() && TutorialManager.Instance.IsUpdatable()) {
			umbrellaAuraOpen.enabled = false;
			umbrellaAuraClosed.enabled = true;
		} else {
			umbrellaAuraOpen.enabled = true;
			umbrellaAuraClosed.enabled = false;
		}
		
		TrailBone(boneU, trans_u);
		TrailBone(boneT, trans_t);
	}
	
	/// <summary>
	/// Bone world coordinates are written as local position, so they line up only when the
	/// transform's parent shares the skeleton's space. Only the z rotation follows the bone; the
	/// current x and y Euler angles are kept.
	/// </summary>
	private void TrailBone(Bone bone, Transform trans) {
		posVect.x = bone.worldX;
		posVect.y = bone.worldY;
		posVect.z = 0;
		
		rotVect = trans.rotation.eulerAngles;
		
		trans.localPosition = posVect;

		rot = Quaternion.Euler(rotVect.x, rotVect.y, bone.worldRotation);
		
		trans.rotation = rot;
	}
}
