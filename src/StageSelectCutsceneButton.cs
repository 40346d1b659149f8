/*
 * Cutscene button on a stage card. A press grows it toward 1.3 times its starting scale. A
 * stationary release with no hold saves the stage as last played and fades out into that stage's
 * cutscene scene. Input is ignored while an overlay is open or a GUI element was touched, and Init
 * must run before Update.
 */
using UnityEngine;

public class StageSelectCutsceneButton : MonoBehaviour {
	private TouchHandler touchHandler;
	private Transform rootTr;
	private BoxCollider2D touchCollider;
	private SpriteRenderer spriteRenderer;

	private int stageNumber;
	
	private Vector3 downScale;
	private Vector3 upScale;

	private bool pressScaling = false;
	private float pressScaleT = 0f;
	private Vector3 fromPressScale;
	private Vector3 toPressScale;
	
	#region public methods
	public void Init(int stageNumber, bool black)
	{
		this.spriteRenderer = this.GetComponent<SpriteRenderer>();
		if (black)
		{
			this.spriteRenderer.color = Color.black;
		}

		this.touchHandler = TouchManager.Instance.TouchHandlers[0];
		this.touchHandler.TOUCH_MODE = TouchHandler.TouchMode.TOUCH_MODE_2D;
		this.touchCollider = this.GetComponent<BoxCollider2D>();
		this.rootTr = this.transform;

		this.stageNumber = stageNumber;

		this.downScale = this.rootTr.localScale;
		this.upScale = this.downScale * 1.3f;
		// z is held at 1 while x and y grow by 30 percent.
		this.upScale.z = 1f;
	}
	
	public void Update()
	{
		if (!GUIStageSelect.Instance.OverlayMenuOpen && !this.touchHandler.TouchedGUI() && this.touchHandler.TouchedObjects.ContainsKey(this.gameObject.GetInstanceID()))
		{
			if (this.touchHandler.Pressed)
			{
				this.startPressScale(true);
			}
			else if (!this.touchHandler.Holding && !this.touchHandler.PreHoldPressing && this.touchHandler.StationaryReleased)
			{
				AudioManager.Instance.PlaySfx("UIConfirm");
				GUIStageSelect.Instance.FadeOut(delegate
				{
					LightsPersistence.Instance.LastPlayedStage = this.stageNumber;
					LightsPersistence.Instance.Save();
					// Stages 0 and 11 load the Opening and Ending scenes; any other stage loads,
					// for example, "Cutscene5Scene" for stage 5.
					if (this.stageNumber == 0 || this.stageNumber == 11)
					{
						StageSelectCarousel.CameFromCutsceneButton = this.stageNumber == 0;
						SceneManager.Instance.LoadScene(this.stageNumber == 0 ? "Opening" : "Ending");
					}
					else
					{
						SceneManager.Instance.LoadScene(string.Format("Cutscene{0}Scene", this.stageNumber));
					}
				});
			}

			// A release, swipe or drag shrinks the button back to its starting scale, so the
			// pressed look goes away when the touch turns into a swipe.
			if (this.touchHandler.Released || this.touchHandler.Swiped || this.touchHandler.Dragging)
			{
				this.startPressScale(false);
			}
		}
		
		if (this.pressScaling)
		{
			// Each press animation lasts 70 ms of frame time.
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
	}
	
	public void SetSpriteOrder(int order)
	{
		this.spriteRenderer.sortingOrder = order;
	}
	
	public void SetTouchable(bool touchable)
	{
		this.touchCollider.enabled = touchable;
	}
	#endregion

	#region private methods
	private void startPressScale(bool up)
	{
		Vector3 targetScale = up ? this.upScale : this.downScale;
		// Restarts only when the target changes, so repeated calls with the same target don't
		// reset the animation. It starts from the current scale, so reversing halfway stays
		// smooth.
		if (this.pressScaling && this.toPressScale == targetScale)
		{
			return;
		}
		
		this.pressScaleT = 0f;
		this.fromPressScale = this.rootTr.localScale;
		this.toPressScale = up ? this.upScale : this.downScale;
		this.pressScaling = true;
	}
	#endregion
}
