using UnityEngine;

/// <summary>
/// The front background layer. Its end-landmark pieces are the children named "EndLandmark".
/// </summary>
public class BgFront : MonoBehaviour
{
	/// <summary>
	/// Removes the end-landmark pieces at and right of x.
	/// </summary>
	public void DestroyEndLandmarkBg(float x)
	{
		foreach (Transform piece in transform)
		{
			if (piece.name == "EndLandmark" && piece.position.x >= x)
				Destroy(piece.gameObject);
		}
	}
}
