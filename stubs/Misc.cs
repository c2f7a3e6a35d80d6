// Stand-in for the Unity engine (UnityEngine): plain stand-ins that keep what they are given - Animator,
// ParticleSystem, AudioSource/AudioClip, GUIText, Texture/Texture2D - and the immediate-mode GUI
// (GUI, GUILayout, GUIStyle, Event), where GUI.Button answers the host's click and nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();
		/// <summary>The state last asked for with Play (for tests).</summary>
		public string playedState;

		public void SetInteger(string name, int value) { integers[name] = value; }
		public void Play(string stateName) { playedState = stateName; }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
	}

	public class AudioClip : Object { }

	/// <summary>Play and PlayOneShot count in PlayCount and remember the clip, so a test can tell it was played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public int PlayCount;
		public AudioClip lastPlayed;
		public void Play()
		{
			PlayCount++;
			lastPlayed = clip;
		}
		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
		{
			PlayCount++;
			lastPlayed = oneShot;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyle
	{
		public int fontSize;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
	}

	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, Repaint = 7 }

	/// <summary>One event a frame, made from the frame's input: MouseDown, MouseUp, MouseDrag, KeyDown or Repaint.</summary>
	public class Event
	{
		public static Event current = new Event();

		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; } }

		internal static Event FromInput(Input.State s, Vector3 lastMouse)
		{
			Event e = new Event { mousePosition = new Vector2(s.mouse.x, Screen.height - s.mouse.y) };
			if (s.down[0])
				e.type = EventType.MouseDown;
			else if (s.up[0])
				e.type = EventType.MouseUp;
			else if (s.held[0] && s.mouse != lastMouse)
				e.type = EventType.MouseDrag;
			else if (s.keys.Count > 0)
				e.type = EventType.KeyDown;
			return e;
		}
	}

	/// <summary>Draws nothing. Button answers true when the host's click of this frame (Engine.GuiClick)
	/// falls inside its rect; the first such button takes the click.</summary>
	public static class GUI
	{
		internal static Vector2? pendingClick, click;

		public static bool Button(Rect r, string text)
		{
			if (!click.HasValue || !r.Contains(click.Value))
				return false;
			click = null;
			return true;
		}
		public static void Label(Rect r, string text, GUIStyle style) { }
		public static void DrawTexture(Rect r, Texture image) { }
	}

	public static class GUILayout
	{
		public static void Label(string text) { }
	}
}
