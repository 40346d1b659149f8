using UnityEngine;

/// <summary>
/// While IsScroll, moves the background layers (its children) left and scrolls the stage by movement
/// units a second: the gimmick spawner's waves, or a WaveTemplate's while a level is edited.
/// </summary>
public class BgManager : MonoBehaviour
{
	public float movement;
	public bool IsScroll;

	private WaveTemplate waveTemplate;

	private static BgManager instance;

	public static BgManager Instance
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
		waveTemplate = FindObjectOfType<WaveTemplate>();
	}

	public void Update()
	{
		if (!IsScroll)
			return;

		float x = movement * Time.deltaTime;
		foreach (Transform layer in transform)
			layer.position -= new Vector3(x, 0f, 0f);

		if (GimmickSpawn.Instance)
			GimmickSpawn.Instance.UpdateScroll(x);
		if (waveTemplate)
			waveTemplate.UpdateScroll(x);
	}
}
