// Stand-in for GoKit, the tween library: a tween moves a transform's local position or scale over scaled time
// with its easing, from the value the target has when the tween starts; a chain runs its tweens and delays
// one after another. A hidden object, kept across scene loads, advances the playing chains each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType { Linear, QuadInOut, QuadOut, ElasticOut }

public abstract class AbstractGoTween
{
	/// <summary>Spends dt on the tween; gives back the time left over once it has finished, or -1.</summary>
	internal abstract float Advance(float dt);
}

public class GoTweenConfig
{
	internal Vector3? toPosition, toScale;
	internal GoEaseType easeType;
	internal float delay;
	internal Action<AbstractGoTween> complete;

	public GoTweenConfig localPosition(Vector3 end) { toPosition = end; return this; }
	public GoTweenConfig scale(Vector3 end) { toScale = end; return this; }
	public GoTweenConfig setEaseType(GoEaseType easeType) { this.easeType = easeType; return this; }
	public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { complete = onComplete; return this; }
}

public class GoTween : AbstractGoTween
{
	private Transform target;
	private float duration;
	private GoTweenConfig config;
	private Action<AbstractGoTween> onComplete;
	private float elapsed;
	private bool begun;
	private Vector3 fromPosition, fromScale;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = (Transform)target;
		this.duration = duration;
		this.config = config;
		this.onComplete = onComplete;
	}

	internal override float Advance(float dt)
	{
		if (!target)
			return dt;
		elapsed += dt;
		if (elapsed < config.delay)
			return -1f;
		if (!begun)
		{
			begun = true;
			fromPosition = target.localPosition;
			fromScale = target.localScale;
		}
		float t = duration <= 0f ? 1f : Mathf.Clamp((elapsed - config.delay) / duration, 0f, 1f);
		float e = ease(config.easeType, t);
		if (config.toPosition.HasValue)
			target.localPosition = fromPosition + (config.toPosition.Value - fromPosition) * e;
		if (config.toScale.HasValue)
			target.localScale = fromScale + (config.toScale.Value - fromScale) * e;
		if (t < 1f)
			return -1f;
		if (config.complete != null) config.complete(this);
		if (onComplete != null) onComplete(this);
		return elapsed - config.delay - duration;
	}

	private static float ease(GoEaseType type, float t)
	{
		switch (type)
		{
			case GoEaseType.QuadInOut: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case GoEaseType.QuadOut: return t * (2f - t);
			case GoEaseType.ElasticOut:
				return t >= 1f ? 1f : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			default: return t;
		}
	}
}

public class GoTweenChain : AbstractGoTween
{
	private class Delay : AbstractGoTween
	{
		private float left;

		public Delay(float seconds) { left = seconds; }

		internal override float Advance(float dt)
		{
			left -= dt;
			return left > 0f ? -1f : -left;
		}
	}

	private List<AbstractGoTween> items = new List<AbstractGoTween>();
	private int index;
	private bool destroyed;

	public GoTweenChain append(AbstractGoTween tween) { items.Add(tween); return this; }
	public GoTweenChain appendDelay(float seconds) { items.Add(new Delay(seconds)); return this; }

	public void play() { Go.Add(this); }

	/// <summary>Stops the chain, also from inside the onComplete of one of its tweens.</summary>
	public void destroy() { destroyed = true; }

	internal override float Advance(float dt)
	{
		while (!destroyed && index < items.Count)
		{
			dt = items[index].Advance(dt);
			if (dt < 0f)
				return -1f;
			index++;
		}
		return destroyed ? 0f : dt;
	}

	internal bool Destroyed { get { return destroyed; } }
}

/// <summary>Advances the playing chains on scaled time.</summary>
public class Go : MonoBehaviour
{
	private static Go instance;
	private List<GoTweenChain> chains = new List<GoTweenChain>();

	internal static void Add(GoTweenChain chain)
	{
		if (!instance)
		{
			GameObject go = new GameObject("GoKit");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Go>();
		}
		instance.chains.Add(chain);
	}

	public void Update()
	{
		foreach (GoTweenChain chain in chains.ToArray())
		{
			if (chain.Destroyed || chain.Advance(Time.deltaTime) >= 0f)
				chains.Remove(chain);
		}
	}
}
