/*
 * Animates film grain by setting the mesh material's texture to a random GRAIN_TEXTURES entry
 * every 50 to 90 ms. The delay starts at 0, so the first frame with elapsed time already swaps.
 */
using UnityEngine;

public class StageSelectFilmGrain : MonoBehaviour {
	private const float SWAP_MIN_MS = 50f;
	private const float SWAP_MAX_MS = 90f;

	public Texture[] GRAIN_TEXTURES;

	private MeshRenderer meshRenderer;

	private int length;

	private float nextImageSwapTime;
	private float swapMs;

	public void Awake()
	{
		GetComponent<Renderer>().sortingOrder = 82;
	}

	public void Start () {
		this.meshRenderer = GetComponent<MeshRenderer>();
		// Needs at least one texture; entry 0 shows until the first swap.
		this.meshRenderer.material.mainTexture = this.GRAIN_TEXTURES[0];
		this.length = this.GRAIN_TEXTURES.Length;
	}
	
	public void Update () {
		this.swapMs += SceneManager.DtMs;
		if (this.swapMs > this.nextImageSwapTime)
		{
			int index = Random.Range(0, this.length);
			this.meshRenderer.material.mainTexture = this.GRAIN_TEXTURES[index];
			this.nextImageSwapTime = Random.Range(SWAP_MIN_MS, SWAP_MAX_MS);
			this.swapMs = 0f;
		}
	}
}
