/*
 * Builds a carousel of twelve stage items and moves its root so the chosen index sits at x = 0,
 * using unlock progress and the last played stage from persistence. Each swipe steps one index.
 * SnapToIndex clamps to the unlocked range and either jumps or glides with a coroutine, which
 * moves jump button focus and the active image window as the nearest index changes. Escape closes
 * an open overlay first and otherwise asks to quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageSelectCarousel : MonoBehaviour {
	private const float SNAP_DURATION_MS = 250f;
	private const float UNLOCK_SNAP_DURATION_MS = 750f;

	/// <summary>
	/// Added to the sprite width to get the item spacing; being negative, it pulls items closer
	/// together than their width.
	/// </summary>
	public const float PADDING = -3.25f;

	/// <summary>
	/// Read and cleared by Start. When it is true, the fade-in ends with a slow glide onto the
	/// newest unlocked stage.
	/// </summary>
	public static bool PendingUnlock = false;
	public static bool CameFromCutsceneButton = false;

	public GameObject STAGE_SELECT_ITEM_PREFAB;
	public GameObject ANDROID_NATIVE_DIALOG_PREFAB;
	/// <summary>
	/// Per-stage black tint flag for each item's cutscene button, indexed by stage 0 to 11.
	/// </summary>
	private readonly bool[] CUTSCENE_BUTTON_BW = new bool[]
	{
		true, true, true, false, true, true, true, true, true, false, true, false
	};

	private TouchHandler touchHandler;
	private List<StageSelectItem> items;
	private Transform rootTr;

	private int unlockedStages;
	private float snapWidth;
	private int currentIndex;

	private bool dragging;
	private float prevX;

	private static StageSelectCarousel instance;

	#region propagaters
	public static StageSelectCarousel Instance
	{
		get
		{
			return instance;
		}
	}
	#endregion

	#region lifecycle
	public void Awake () 
	{
		if (!instance) 
		{
			instance = this;
		}
	}

	public void Start()
	{
		GameObject nativeDialog = (GameObject)Instantiate(ANDROID_NATIVE_DIALOG_PREFAB);
		nativeDialog.name = "AndroidNativeDialog";

		this.touchHandler = TouchManager.Instance.TouchHandlers[0];
		this.items = new List<StageSelectItem>();
		this.rootTr = this.transform;

		if (!LightsPersistence.Instance.ClearedTutorial)
		{
			this.unlockedStages = 1;
			this.currentIndex = 0;
		}
		else
		{
			// For example, with ClearedStages at 4 this unlocks 6 stages, or 5 if AllCleared is
			// true.
			this.unlockedStages = LightsPersistence.Instance.AllCleared() ? LightsPersistence.Instance.ClearedStages + 1 : LightsPersistence.Instance.ClearedStages + 2;
			this.currentIndex = LightsPersistence.Instance.LastPlayedStage;
		}
		GUIStageSelect.Instance.Init(this.unlockedStages, this.currentIndex);

		if (PendingUnlock)
		{
			GUIStageSelect.Instance.FadeIn(delegate
			{
				// Asks for index unlockedStages, which SnapToIndex clamps to unlockedStages - 1,
				// the newest stage.
				this.SnapToIndex(this.unlockedStages, UNLOCK_SNAP_DURATION_MS);
			});
			LightsPersistence.Instance.LastPlayedStage = this.unlockedStages - 1;
			LightsPersistence.Instance.Save();
			PendingUnlock = false;
		}
		else
		{
			GUIStageSelect.Instance.FadeIn(null);
		}

		// A width of -1 means not yet measured. Item 0 lands at x = 0 whatever the width, and its
		// sprite bounds then give the width that later items use.
		float width = -1f;
		for (int i = 0; i < 12; i++)
		{
			GameObject obj = (GameObject)Instantiate(STAGE_SELECT_ITEM_PREFAB);
			StageSelectItem item = obj.GetComponent<StageSelectItem>();
			item.Init(i, i < this.unlockedStages, new Vector3((width + PADDING) * i, this.rootTr.position.y, 0f), this.CUTSCENE_BUTTON_BW[i]);
			obj.name = "StageSelect_" + i;
			if (width == -1f)
			{
				Sprite sprite = obj.GetComponent<SpriteRenderer>().sprite;
				width = sprite.bounds.max.x - sprite.bounds.min.x;
			}
			obj.transform.parent = this.rootTr;
			this.items.Add(item);
		}
		this.snapWidth = width + PADDING;

		this.SnapToIndex(this.currentIndex, 0f);
		this.updateActiveImages(currentIndex);
	}
	#endregion

	#region update
	public void Update()
	{
		if (GUIStageSelect.Instance.OverlayMenuOpen)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (GUIStageSelect.Instance.OptionsMenuOpen)
				{
					GUIStageSelect.Instance.HideOptionsMenu();
				}
				else if (GUIStageSelect.Instance.BgmPlayerOpen)
				{
					GUIStageSelect.Instance.HideBGMPlayer();
				}
			}
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			AndroidNativeDialog.Instance.ShowDialogWindow("Quit game?", "Yes", "No", delegate 
			{
				Application.Quit();
			}, delegate
			{
				
			});
		}
		else if (!this.touchHandler.TouchedGUI())
		{
			if (this.touchHandler.Swiped)
			{
				// The swipe sign is inverted, so a leftward swipe (negative x) moves to the next
				// index.
				this.snapInDirection((int)-Mathf.Sign(this.touchHandler.SwipeDirection.x));
			}
		}
	}

	private void updateActiveImages(int index)
	{
		for (int i = 0; i < 12; i++)
		{
			// Only items within two of the focused index stay active; for example, index 5 keeps
			// items 3 to 7.
			bool active = i >= index - 2 && i <= index + 2;
			if (this.items[i].gameObject.activeSelf != active)
			{
				this.items[i].gameObject.SetActive(active);
			}
			
			this.items[i].SetTouchable(i == index);
		}
	}
	#endregion
	
	#region private methods
	private int getNearestIndex()
	{
		// Root x is negative for positive indexes, hence the negation. For example, x = -2.6 *
		// snapWidth rounds to index 3, which is then clamped to the unlocked range.
		int nearestIndex = (int)-Mathf.Round(this.rootTr.position.x / this.snapWidth);
		if (nearestIndex > this.unlockedStages - 1)
		{
			return this.unlockedStages - 1;
		}
		else if (nearestIndex < 0)
		{
			return 0;
		}
		return nearestIndex;
	}

	private void snapToNearest()
	{
		this.SnapToIndex(this.getNearestIndex(), SNAP_DURATION_MS);
	}

	private void snapInDirection(int direction)
	{
		this.SnapToIndex(this.currentIndex + direction, SNAP_DURATION_MS);
	}

	/// <summary>
	/// A duration of 0 or less places the root at once and makes no sound; a positive duration
	/// glides and plays the focus-change sound.
	/// </summary>
	public void SnapToIndex(int index, float ms = SNAP_DURATION_MS)
	{
		if (index < 0)
		{
			index = 0;
		}
		else if (index > this.unlockedStages - 1)
		{
			index = this.unlockedStages - 1;
		}

		Vector3 toPos = this.rootTr.position;
		toPos.x = -index * this.snapWidth;

		// currentIndex updates even when no movement follows, so the next swipe counts from the
		// new index. A glide still running is stopped, so it can't end off that index.
		this.currentIndex = index;
		StopAllCoroutines();

		if (this.rootTr.position == toPos)
		{
			return;
		}

		if (ms <= 0f)
		{
			this.rootTr.position = toPos;
		}
		else
		{
			AudioManager.Instance.PlaySfx("UIChangeFocus");
			StartCoroutine(this.snapCoroutine(toPos, ms));
		}
	}

	private IEnumerator snapCoroutine(Vector3 toPos, float ms)
	{
		Vector3 fromPos = this.rootTr.position;

		float t = 0f;
		int nearestIndex = this.getNearestIndex();
		while (t < 1f)
		{
			// Progress follows frame time, so a 250 ms snap at 16 ms frames takes about 16 frames.
			t += SceneManager.DtMs / ms;
			this.rootTr.position = Vector3.Lerp(fromPos, toPos, t);

			int nextNearestIndex = this.getNearestIndex();
			if (nearestIndex != nextNearestIndex)
			{
				for (int i = 0; i < 12; i++)
				{
					if (i != nextNearestIndex)
					{
						GUIStageSelect.Instance.SetJumpButtonFocus(i, false);
					}
				}
				
				GUIStageSelect.Instance.SetJumpButtonFocus(nextNearestIndex, true);

				nearestIndex = nextNearestIndex;
				this.updateActiveImages(nearestIndex);
			}
			yield return null;
		}
		this.rootTr.position = toPos;
	}
	#endregion
}
