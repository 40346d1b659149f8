// Stand-in for NGUI, the interface kit: widgets keep their colour, alpha and depth, labels their text and
// sprites their fill; a button runs the handlers a scene wires to it when the host presses it; a tweener
// plays a value over its duration and tells its receiver when it finishes. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UI2DSprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public List<Action> onClick = new List<Action>();

	/// <summary>The host's press: the handlers run only while the button is active and enabled.</summary>
	public bool Press()
	{
		if (!enabled || !gameObject.activeInHierarchy)
			return false;
		foreach (Action handler in onClick.ToArray())
			handler();
		return true;
	}
}

/// <summary>Runs on unscaled time, as NGUI's tweeners do by default.</summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float factor;
	private int direction;

	public void PlayForward() { direction = 1; }
	public void PlayReverse() { direction = -1; }

	public void ResetToBeginning()
	{
		direction = 0;
		factor = 0f;
		OnUpdate(factor);
	}

	public void Update()
	{
		if (direction == 0)
			return;
		factor = Mathf.Clamp(factor + direction * Time.unscaledDeltaTime / duration, 0f, 1f);
		OnUpdate(factor);
		if (factor == (direction > 0 ? 1f : 0f))
		{
			direction = 0;
			if (eventReceiver != null)
				eventReceiver.SendMessage(callWhenFinished);
		}
	}

	protected virtual void OnUpdate(float factor) { }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 0f;

	protected override void OnUpdate(float factor)
	{
		GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
	}
}
