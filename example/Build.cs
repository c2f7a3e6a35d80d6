// The start: small helpers that make placeholder objects (no art) the way the editor would:
// named objects, NGUI widgets, buttons with a collider, and 3D models with a collider and an Animator.
using UnityEngine;

internal static class Build
{
	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (null != parent)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	public static GameObject At(this GameObject go, Vector3 localPosition)
	{
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Off(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>NGUI needs a collider on whatever takes taps.</summary>
	public static GameObject Tap(this GameObject go)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(100f, 60f, 1f);
		return go;
	}

	public static UISprite Sprite(GameObject parent, string name, string sprite)
	{
		UISprite s = Obj(name, parent).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	public static UILabel Label(GameObject parent, string name, string text)
	{
		UILabel l = Obj(name, parent).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	public static GameObject Button(GameObject parent, string name, ButtonClick.BUTTONTYPE type, GameObject target = null, string sprite = null)
	{
		GameObject go = Sprite(parent, name, sprite ?? "bttn_" + name.ToLowerInvariant()).gameObject.Tap();
		ButtonClick b = go.AddComponent<ButtonClick>();
		b.m_eButtonType = type;
		b.m_goSendMessageTarget = target;
		return go;
	}

	/// <summary>A blank model: a box collider around it and an Animator.</summary>
	public static GameObject Model(string name)
	{
		GameObject go = Obj(name);
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.center = new Vector3(0f, 0.75f, 0f);
		c.size = new Vector3(1.5f, 1.5f, 1.5f);
		go.AddComponent<Animator>();
		return go;
	}
}
