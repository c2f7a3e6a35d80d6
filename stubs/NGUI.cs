// Stand-in for NGUI (global namespace, as NGUI has it): widgets that keep what they are given (UIWidget,
// UILabel, UISprite, UITexture), UIButton, UIRoot, and the tweens TweenPosition and TweenRotation, which the
// frame loop drives. Taps reach the scripts as OnPress/OnClick/OnDrag messages sent by the host.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100, depth;

	/// <summary>The anchor last set: target and the four pixel offsets.</summary>
	public GameObject anchorTarget;
	public int anchorLeft, anchorBottom, anchorRight, anchorTop;

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		anchorTarget = go;
		anchorLeft = left;
		anchorBottom = bottom;
		anchorRight = right;
		anchorTop = top;
	}

	/// <summary>Without the art there is no natural pixel size: the size stays as it is.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;

	public int lineWidth { get { return width; } set { width = value; } }

	/// <summary>No font here: the size is estimated from the text, 0.6 of the font size per character.</summary>
	public void AssumeNaturalSize()
	{
		string t = text ?? "";
		width = (int)Math.Ceiling(t.Length * fontSize * 0.6f);
		height = fontSize;
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	float fill = 1f;

	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>Setting normalSprite shows it on the button's UISprite, as NGUI does in the normal state.</summary>
public class UIButton : MonoBehaviour
{
	string normal;

	public string normalSprite
	{
		get
		{
			UISprite s = GetComponent<UISprite>();
			return normal ?? (s != null ? s.spriteName : null);
		}
		set
		{
			normal = value;
			UISprite s = GetComponent<UISprite>();
			if (s != null)
				s.spriteName = value;
		}
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

/// <summary>Base of the tweens: after the delay, moves the factor from 0 to 1 over duration, then disables
/// itself. Like NGUI, it ignores Time.timeScale by default.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay, duration = 1f;
	public bool ignoreTimeScale = true;
	float factor, waited;
	bool forward = true;

	/// <summary>Back to the start of the delay, at the factor the current direction starts from.</summary>
	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		waited = 0f;
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (waited < delay)
		{
			waited += dt;
			if (waited < delay)
				return;
			dt = waited - delay;
		}
		float step = duration > 0f ? dt / duration : 1f;
		factor = Mathf.Clamp(factor + (forward ? step : -step), 0f, 1f);
		Sample(factor);
		if ((forward && factor >= 1f) || (!forward && factor <= 0f))
			enabled = false;
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f)
	{
		transform.localRotation = Quaternion.Euler(from + (to - from) * f);
	}
}
