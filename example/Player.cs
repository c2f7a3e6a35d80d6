// The start: the player's side - typed commands, one a line, turned into what a finger does on the
// device (NGUI's OnPress/OnClick/OnDrag messages, OnMouseDown on a 3D collider, mouse, touches and keys
// for the next frames). Public for the tests: new Player(writer).Execute("click ShopButton").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public class Player
{
	readonly TextWriter output;

	/// <summary>Length of one frame in seconds.</summary>
	public float FrameTime = 0.05f;

	// The fingers on the screen since the last touch command (screen pixels, origin bottom left).
	Vector2[] fingers = new Vector2[0];

	public Player(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>Runs one command line. Returns false once the session is over (quit, or the game quit).
	/// Every command but wait, show and quit is followed by one frame.</summary>
	public bool Execute(string line)
	{
		line = (line ?? "").Trim();
		if (line.Length == 0)
			return !Engine.QuitRequested;
		output.WriteLine("> " + line);
		if (line.StartsWith("#"))
			return !Engine.QuitRequested;

		int space = line.IndexOfAny(new[] { ' ', '\t' });
		string command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		GameObject go = null;
		switch (command)
		{
		case "wait":
			float seconds;
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
				return Error("wait needs a number of seconds");
			Engine.Run(seconds, FrameTime);
			return !Engine.QuitRequested;
		case "click":
			if (null == (go = Target(arg, "OnClick", "OnPress")))
				return !Engine.QuitRequested;
			Send(go, "OnPress", true);
			Engine.Step(FrameTime);
			Send(go, "OnPress", false);
			Send(go, "OnClick", null);
			break;
		case "press":
		case "release":
			if (null == (go = Target(arg, "OnPress")))
				return !Engine.QuitRequested;
			Send(go, "OnPress", command == "press");
			break;
		case "drag":
			if (null == (go = Target(arg, "OnDrag")))
				return !Engine.QuitRequested;
			Send(go, "OnDrag", null);
			break;
		case "mousedown":
			if (null == (go = Target(arg, "OnMouseDown")))
				return !Engine.QuitRequested;
			Engine.MouseDown(ScreenPoint(go));
			Send(go, "OnMouseDown", null);
			break;
		case "tap":
			float[] at = Numbers(arg);
			if (null == at || (at.Length != 0 && at.Length != 2))
				return Error("tap needs X Y, or nothing for the middle of the screen");
			Vector3 point = at.Length == 2 ? new Vector3(at[0], at[1], 0f) : new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
			Engine.MouseDown(point);
			Engine.GuiClick(new Vector2(point.x, Screen.height - point.y));
			Engine.Step(FrameTime);
			Engine.MouseUp(point);
			break;
		case "touch":
			float[] xy = Numbers(arg);
			if (null == xy || (xy.Length != 0 && xy.Length != 2 && xy.Length != 4))
				return Error("touch needs X Y, X Y X2 Y2, or nothing to lift the fingers");
			Engine.SetTouches(Fingers(xy));
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(arg, true, out key))
				return Error("unknown key '" + arg + "'");
			Engine.KeyDown(key);
			break;
		case "show":
			Show();
			return !Engine.QuitRequested;
		case "quit":
			Engine.Quit();
			return false;
		default:
			return Error("unknown command '" + command + "' (wait, click, press, release, drag, mousedown, tap, touch, key, show, quit)");
		}
		Engine.Step(FrameTime);
		return !Engine.QuitRequested;
	}

	bool Error(string message)
	{
		output.WriteLine("? " + message);
		return !Engine.QuitRequested;
	}

	static string F(float f)
	{
		return f.ToString("F1", CultureInfo.InvariantCulture);
	}

	/// <summary>The numbers of the argument, or null if one is not a number.</summary>
	static float[] Numbers(string arg)
	{
		string[] parts = arg.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
				return null;
		return values;
	}

	/// <summary>The touches of one frame: a finger that was not down begins, one that was moves by its delta
	/// from its last position; no points lift the fingers where they were.</summary>
	Touch[] Fingers(float[] xy)
	{
		Touch[] touches;
		if (xy.Length == 0)
		{
			touches = new Touch[fingers.Length];
			for (int i = 0; i < fingers.Length; i++)
				touches[i] = new Touch(i, fingers[i], new Vector2(0f, 0f), TouchPhase.Ended);
			fingers = new Vector2[0];
			return touches;
		}
		touches = new Touch[xy.Length / 2];
		for (int i = 0; i < touches.Length; i++)
		{
			Vector2 p = new Vector2(xy[2 * i], xy[2 * i + 1]);
			touches[i] = i < fingers.Length ? new Touch(i, p, p - fingers[i], TouchPhase.Moved) : new Touch(i, p, new Vector2(0f, 0f), TouchPhase.Began);
		}
		fingers = Array.ConvertAll(touches, t => t.position);
		return touches;
	}

	GameObject Target(string path, params string[] methods)
	{
		if (path.Length == 0)
		{
			Error("a name is needed");
			return null;
		}
		GameObject go = Find(path, methods);
		if (null == go)
			Error("no active object '" + path + "'");
		return go;
	}

	static void Send(GameObject go, string message, object value)
	{
		go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The first active scene object with that name (or path "parent/name") that has a component
	/// with one of the methods; else the first active one with that name; else null.</summary>
	public static GameObject Find(string path, params string[] methods)
	{
		string[] parts = path.Split('/');
		GameObject first = null;
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy || !Matches(go.transform, parts))
				continue;
			if (Handles(go, methods))
				return go;
			if (null == first)
				first = go;
		}
		return first;
	}

	static bool Matches(Transform t, string[] parts)
	{
		for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
			if (null == t || t.name != parts[i])
				return false;
		return true;
	}

	static bool Handles(GameObject go, string[] methods)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Array.IndexOf(methods, m.Name) >= 0)
						return true;
		return false;
	}

	/// <summary>Where the object (its collider's centre) is on the screen of the main camera.</summary>
	public static Vector3 ScreenPoint(GameObject go)
	{
		Vector3 centre = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
		if (null == MainCameraControl.instance || null == MainCameraControl.instance.m_cMainCamera)
			return centre;
		Camera cam = MainCameraControl.instance.m_cMainCamera;
		BoxCollider box = go.GetComponent<BoxCollider>();
		Vector3 p = cam.ViewportToScreenPoint(cam.WorldToViewportPoint(go.transform.position + (null != box ? box.center : Vector3.zero)));
		return new Vector3(p.x, p.y, 0f);
	}

	/// <summary>The loaded level; coins, level and XP; every active label and sprite; the camera; the herd;
	/// the items and intruders there are to tap; the open popup.</summary>
	public void Show()
	{
		output.WriteLine("level: " + Application.loadedLevelName);
		PlayerManager pm = PlayerManager.instance;
		if (null != pm)
			output.WriteLine("coins: " + pm.GetPoint() + "  level: " + pm.m_nLevel + "  xp: " + pm.GetXP());
		List<string> items = new List<string>(), intruders = new List<string>(), popups = new List<string>();
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy)
				continue;
			UILabel label = go.GetComponent<UILabel>();
			if (null != label)
				output.WriteLine("  " + go.name + ": " + label.text);
			UISprite sprite = go.GetComponent<UISprite>();
			if (null != sprite)
				output.WriteLine("  " + go.name + ": " + sprite.spriteName);
			if (null != go.GetComponent<ClickItem>())
				items.Add(go.name);
			if (null != go.GetComponent<AttackCollider>())
				intruders.Add(go.name);
			if (null != go.GetComponent<PopupDestory>())
				popups.Add(go.name);
		}
		SmoothFollow cam = null != MainCameraControl.instance ? MainCameraControl.instance.GetComponent<SmoothFollow>() : null;
		if (null != cam && null != cam.target)
			output.WriteLine("camera: target " + cam.target.position + "  distance " + F(cam.GetDistance()) + "  turn " + F(cam.rotationY)
				+ "  tilt " + F((float)typeof(SmoothFollow).GetField("angle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cam)));
		AnimalManager am = AnimalManager.instance;
		if (null != am && null != am.GetAnimalData())
			foreach (AnimalInfo a in am.GetAnimalData())
				if (null != a)
					output.WriteLine("animal: " + a.name + " " + a.m_eNowType + " " + a.m_eNowStep + " " + a.m_eNowState);
		if (items.Count > 0)
			output.WriteLine("items: " + string.Join(" ", items));
		if (intruders.Count > 0)
			output.WriteLine("intruders: " + string.Join(" ", intruders));
		output.WriteLine("popup: " + (popups.Count > 0 ? string.Join(" ", popups) : "none"));
	}
}
