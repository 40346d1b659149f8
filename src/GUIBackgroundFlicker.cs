/*
 * Flickers a UI sprite's brightness by setting its RGB to one random grey every 150 to 300 ms,
 * keeping its alpha. Each change swaps between a dimmer band (0.92 to 0.96) and a brighter one
 * (0.96 to 1.0).
 */
using UnityEngine;

public class GUIBackgroundFlicker : MonoBehaviour {
	private const float FLICKER_MIN_MS = 150f;
	private const float FLICKER_MAX_MS = 300f;

	private const float FLICKER_DOWN_MIN = 0.92f;
	private const float FLICKER_DOWN_MAX = 0.96f;
	private const float FLICKER_UP_MIN = 0.96f;
	private const float FLICKER_UP_MAX = 1.0f;
	
	private UI2DSprite sprite;

	private float nextFlickerTime;
	private float flickerMs;
	/// <summary>
	/// Picks the band for the next change. It starts false, so the first change uses the brighter
	/// band.
	/// </summary>
	private bool flickerD;

	public void Start ()
	{
		this.sprite = GetComponent<UI2DSprite>();

		this.nextFlickerTime = Random.Range(FLICKER_MIN_MS, FLICKER_MAX_MS);
	}
	
	public void Update ()
	{
		this.flickerMs += SceneManager.DtMs;

		if (this.flickerMs > this.nextFlickerTime)
		{
			float value = this.flickerD ? Random.Range(FLICKER_DOWN_MIN, FLICKER_DOWN_MAX) : Random.Range(FLICKER_UP_MIN, FLICKER_UP_MAX);
			this.sprite.color = new Color(value, value, value, this.sprite.color.a);

			this.nextFlickerTime = Random.Range(FLICKER_MIN_MS, FLICKER_MAX_MS);
			this.flickerMs = 0;
			this.flickerD = !this.flickerD;
		}
	}
}
