using UnityEngine;

/// <summary>
/// GUI calls in design units: rects are laid out against the screen and scaled by GetRatio().
/// </summary>
public class NGG
{
	// Width the layouts were designed for.
	public const float DESIGNWIDTH = 1280f;

	public static float GetRatio()
	{
		return Screen.width / DESIGNWIDTH;
	}

	public static void DrawTextureRatio(NG.NGGUI.LAYOUT layout, Rect rect, Texture texture)
	{
		if(null == texture)	return;
		GUI.DrawTexture(ScreenRect(layout, rect), texture);
	}

	public static bool ButtonRatio(NG.NGGUI.LAYOUT layout, Rect rect, string text)
	{
		return GUI.Button(ScreenRect(layout, rect), text);
	}

	public static void LabelRatio(NG.NGGUI.LAYOUT layout, Rect rect, string text, GUIStyle style)
	{
		GUI.Label(ScreenRect(layout, rect), text, style);
	}

	private static Rect ScreenRect(NG.NGGUI.LAYOUT layout, Rect rect)
	{
		float ratio = GetRatio();
		Rect r = NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, Screen.width / ratio, Screen.height / ratio), layout, rect);
		return new Rect(r.x * ratio, r.y * ratio, r.width * ratio, r.height * ratio);
	}
}
