/*
 * One stage card in the carousel. Init loads the normal sprite or the _GR sprite by unlock state,
 * adds a cutscene button for cleared stages other than 2 and 6, and measures the half-spacing used
 * for scaling. Each frame, an unlocked card handles press, hold and stationary release to load its
 * stage. Whenever no press animation runs and nothing is held, the card scales, fades and sorts
 * itself by its distance from x = 0.
 */
using UnityEngine;

public class StageSelectItem : MonoBehaviour {
	private TouchHandler touchHandler;
	private Transform rootTr;
	private BoxCollider2D touchCollider;
	private SpriteRenderer spriteRenderer;
	private SpriteRenderer unfocusedFilter;
	private StageSelectCutsceneButton cutsceneButton;

	private int stageNumber;
	private bool unlocked;
	
	private float activeOffset;

	private bool pressScaling = false;
	private float pressScaleT = 0f;
	private Vector3 fromPressScale;
	private Vector3 toPressScale;

	#region public methods
	public void Init(int stageNumber, bool unlocked, Vector3 position, bool buttonBlack)
	{
		this.spriteRenderer = this.GetComponent<SpriteRenderer>();
		if (unlocked)
		{
			this.spriteRenderer.sprite = Resources.Load<Sprite>("StageSelectImages/StageSelect_" + stageNumber);
		}
		else
		{
			this.spriteRenderer.sprite = Resources.Load<Sprite>("StageSelectImages/StageSelect_" + stageNumber + "_GR");
		}
		
		this.unfocusedFilter = this.transform.FindChild("UnfocusedFilter").GetComponent<SpriteRenderer>();
		if (unlocked)
		{
			this.unfocusedFilter.enabled = true;
		}
		// Stages up to and including ClearedStages get a button; for example, with 3 cleared,
		// stages 0, 1 and 3 do.
		if (LightsPersistence.Instance.ClearedTutorial && LightsPersistence.Instance.ClearedStages >= stageNumber && stageNumber != 2 && stageNumber != 6)
		{
			this.cutsceneButton = this.transform.FindChild("CutsceneButton").GetComponent<StageSelectCutsceneButton>();
			this.cutsceneButton.gameObject.SetActive(true);
			this.cutsceneButton.Init(stageNumber, buttonBlack);
		}

		this.touchHandler = TouchManager.Instance.TouchHandlers[0];
		this.touchHandler.TOUCH_MODE = TouchHandler.TouchMode.TOUCH_MODE_2D;
		this.touchCollider = this.GetComponent<BoxCollider2D>();
		this.transform.position = position;
		this.rootTr = this.transform;
		
		Sprite sprite = this.spriteRenderer.sprite;
		// Half the spacing between card centres. A card further than this from x = 0 starts
		// shrinking.
		this.activeOffset = (sprite.bounds.max.x - sprite.bounds.min.x + StageSelectCarousel.PADDING) / 2f;

		this.stageNumber = stageNumber;
		this.unlocked = unlocked;
	}
	
	public void Update()
	{
		bool holding = false;
		
		if (this.unlocked && !GUIStageSelect.Instance.OverlayMenuOpen && !this.touchHandler.TouchedGUI() && this.touchHandler.TouchedObjects.ContainsKey(this.gameObject.GetInstanceID()))
		{
			if (this.touchHandler.Pressed)
			{
				this.startPressScale(true);
				// A hold skips the distance scaling below, so the pressed scale stays.
				holding = true;
			}
			else if (this.touchHandler.Holding || this.touchHandler.PreHoldPressing)
			{
				holding = true;
			}
			else if (this.touchHandler.StationaryReleased)
			{
				AudioManager.Instance.PlaySfx("UIConfirm");
				GUIStageSelect.Instance.FadeOut(delegate
				{
					// Stage 0 loads the Opening scene; any other stage loads, for example,
					// "Stage4Scene" for stage 4.
					SceneManager.Instance.LoadScene(this.stageNumber == 0 ? "Opening" : string.Format("Stage{0}Scene", this.stageNumber));
				});
			}
			
			if (this.touchHandler.Released || this.touchHandler.Swiped || this.touchHandler.Dragging)
			{
				this.startPressScale(false);
			}
		}

		if (this.pressScaling)
		{
			this.pressScaleT += SceneManager.DtMs / 70f;
			if (this.pressScaleT < 1f)
			{
				this.rootTr.localScale = Vector3.Lerp(this.fromPressScale, this.toPressScale, this.pressScaleT);
			}
			else
			{
				this.rootTr.localScale = this.toPressScale;
				this.pressScaling = false;
			}
		}
		else if (!holding)
		{
			float distFromCenter = Mathf.Abs(this.rootTr.position.x);
			float newScale = 1f;
			if (distFromCenter > this.activeOffset)
			{
				// Scale falls in a straight line from 1 at one activeOffset to 0.7 at two; for
				// example, 1.5 offsets gives 0.85.
				newScale = Mathf.Clamp(distFromCenter / this.activeOffset - 1f, 0f, 1f);
				newScale = Mathf.Clamp(1f - newScale * 0.3f, 0.7f, 1f);
			}
			Vector3 intendedScale = new Vector3(newScale, newScale, 1f);
			if (this.rootTr.localScale != intendedScale)
			{
				this.rootTr.localScale = intendedScale;
			}
			
			if (this.unlocked)
			{
				// The filter's alpha maps scale 1 to 0 and scale 0.7 to 1, so 0.85 gives 0.5.
				float faderAlpha = 1f - ((newScale - 0.7f) / 0.3f);
				if (this.unfocusedFilter.color.a != faderAlpha)
				{
					this.unfocusedFilter.color = new Color(1f, 1f, 1f, faderAlpha);
				}
			}
			
			// A fully centred card draws at order 81 and shrunken cards at 50 to 71, so nearer
			// cards draw over farther ones. For example, 0.85 gives (int)60.7 = 60.
			int sortingOrder = newScale == 1f ? 81 : (int)((newScale / 0.7f) * 50f);
			if (this.spriteRenderer.sortingOrder != sortingOrder)
			{
				this.spriteRenderer.sortingOrder = sortingOrder;
				if (this.cutsceneButton != null)
				{
					// The cutscene button sits 2 and the filter 3 above the card, so both draw on
					// top of it.
					this.cutsceneButton.SetSpriteOrder(sortingOrder + 2);
				}
				this.unfocusedFilter.sortingOrder = sortingOrder + 3;
			}
		}
	}
	
	public void SetTouchable(bool touchable)
	{
		// The carousel makes only the focused card touchable, and the card's cutscene button
		// follows that setting.
		this.touchCollider.enabled = touchable;
		if (this.cutsceneButton != null)
		{
			this.cutsceneButton.SetTouchable(touchable);
		}
	}
	#endregion

	#region private methods
	private void startPressScale(bool up)
	{
		// A pressed card grows to 1.05 and a release takes it back to 1. Distance scaling resumes
		// once that animation ends.
		Vector3 targetScale = up ? new Vector3(1.05f, 1.05f, 1f) : Vector3.one;
		if (this.pressScaling && this.toPressScale == targetScale)
		{
			return;
		}
		
		this.pressScaleT = 0f;
		this.fromPressScale = this.rootTr.localScale;
		this.toPressScale = up ? new Vector3(1.05f, 1.05f, 1f) : Vector3.one;
		this.pressScaling = true;
	}
	#endregion
}
