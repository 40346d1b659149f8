using UnityEngine;

/// <summary>
/// Updates one TouchHandler a finger from the touches every frame. Made on first use and kept across
/// scene loads.
/// </summary>
public class TouchManager : MonoBehaviour
{
	public const int MAX_TOUCHES = 5;

	public TouchHandler[] TouchHandlers;

	private static TouchManager instance;

	public static TouchManager Instance
	{
		get
		{
			if (!instance)
				new GameObject("TouchManager").AddComponent<TouchManager>();
			return instance;
		}
	}

	public void Awake()
	{
		if (!instance)
			instance = this;
		DontDestroyOnLoad(gameObject);

		TouchHandlers = new TouchHandler[MAX_TOUCHES];
		for (int i = 0; i < MAX_TOUCHES; i++)
			TouchHandlers[i] = new TouchHandler();
	}

	public void Update()
	{
		for (int i = 0; i < MAX_TOUCHES; i++)
		{
			Touch touch = new Touch();
			bool present = false;
			for (int t = 0; t < Input.touchCount; t++)
			{
				if (Input.GetTouch(t).fingerId == i)
				{
					touch = Input.GetTouch(t);
					present = true;
				}
			}
			TouchHandlers[i].UpdateTouch(touch, present);
		}
	}
}
