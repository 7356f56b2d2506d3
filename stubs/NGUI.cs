// Stand-in for NGUI, not NGUI itself: the widgets, button, tweens and helper that the scripts call,
// built on the Unity stand-in. The host sends OnClick to a clicked object, as NGUI's camera would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	string current;

	public string text {
		get => current;
		set {
			if (current != value)
				Engine.Print (name + ": " + value);
			current = value;
		}
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	/// <summary>The click handlers that a scene wires, run in order on a click.</summary>
	public List<Action> onClick = new List<Action> ();

	void OnClick ()
	{
		onClick.ForEach (a => a ());
	}
}

public class UI2DSprite : MonoBehaviour
{
	Sprite current;
	float fill = 1f;

	public Sprite sprite2D {
		get => current;
		set {
			if (current != value)
				Engine.Print (name + " shows " + value);
			current = value;
		}
	}

	public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0f, 1f); }
}

public class UI2DSpriteAnimation : MonoBehaviour
{
	public int frameIndex;

	void Update () => frameIndex++;

	public void ResetToBeginning () => frameIndex = 0;
}

/// <summary>Runs from 0 to 1 over duration in real time while enabled, then calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f, tweenFactor;
	public List<Action> onFinished = new List<Action> ();

	public void ResetToBeginning ()
	{
		tweenFactor = 0f;
		Apply (0f);
	}

	public void PlayForward () => enabled = true;

	public void Update ()
	{
		tweenFactor = Math.Min (1f, tweenFactor + Time.unscaledDeltaTime / duration);
		Apply (tweenFactor);
		if (tweenFactor < 1f)
			return;
		enabled = false;
		onFinished.ForEach (a => a ());
	}

	protected abstract void Apply (float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply (float factor) => transform.position = Vector3.Lerp (from, to, factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to, value = 1f;
	protected override void Apply (float factor) => value = from + (to - from) * factor;
}

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject child = UnityEngine.Object.Instantiate (prefab);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.layer = parent.layer;
		return child;
	}
}
