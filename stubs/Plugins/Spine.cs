// Stand-in for the Spine runtime (skeletal animation): bones keep the pose the scene gives them, an animation
// state keeps the animation set on each track, and a BoneComponent keeps its object on a bone.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Bone
	{
		public string name;
		public float worldX, worldY, worldRotation;

		public Bone(string name, float worldX, float worldY)
		{
			this.name = name;
			this.worldX = worldX;
			this.worldY = worldY;
		}
	}

	public class Skeleton
	{
		public List<Bone> bones = new List<Bone>();

		public Bone FindBone(string name) { return bones.Find(b => b.name == name); }
	}

	public class AnimationState
	{
		private Dictionary<int, string> tracks = new Dictionary<int, string>();

		public void SetAnimation(int trackIndex, string animationName, bool loop) { tracks[trackIndex] = animationName; }

		/// <summary>The name of the animation on the track, or null.</summary>
		public string GetCurrent(int trackIndex)
		{
			string name;
			return tracks.TryGetValue(trackIndex, out name) ? name : null;
		}
	}
}

public class SkeletonRenderer : MonoBehaviour
{
	public Spine.Skeleton skeleton = new Spine.Skeleton();
}

public class SkeletonAnimation : SkeletonRenderer
{
	public Spine.AnimationState state = new Spine.AnimationState();
}

/// <summary>While enabled, keeps its transform on the named bone of the skeleton.</summary>
public class BoneComponent : MonoBehaviour
{
	public SkeletonRenderer skeletonRenderer;
	public string boneName;

	public void LateUpdate()
	{
		Spine.Bone bone = skeletonRenderer.skeleton.FindBone(boneName);
		transform.position = skeletonRenderer.transform.position + new Vector3(bone.worldX, bone.worldY, 0f);
	}
}
