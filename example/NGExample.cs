// The NG GUI library's example (start: dotnet run --project example -- --ngui): its host's part, a
// component whose OnGUI draws an element tree every frame, as a game that uses the library would. The
// screen is 1920 x 1080, so the design units (1280 wide) scale by 1.5. Tap it with "tap X Y"; each
// callback prints the element tapped and the screen rect it is drawn at (GUI pixels from the top left).
using UnityEngine;
using L = NG.NGGUI.LAYOUT;

public class NGExample : MonoBehaviour
{
	public const string Level = "NGExample";

	NGElement root;

	/// <summary>Sets the screen and registers the example's level.</summary>
	public static void Register()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		Engine.RegisterLevel(Level, () => new GameObject("NGExample").AddComponent<NGExample>());
	}

	void Start()
	{
		// A panel in the middle with a button at its top, a disabled button in its middle and a
		// password field at its bottom.
		root = new NGElement(L.LayoutCC, new Rect(0, 0, 600, 400), "NGExample/Panel");
		root.Add(new NGButton(L.LayoutCT, new Rect(0, 40, 400, 80), "NGExample/Button", Tapped)).tag = "Button";
		NGButton disabled = new NGButton(L.LayoutCC, new Rect(0, 0, 400, 80), "NGExample/Button", "NGExample/ButtonDisabled", Tapped);
		disabled.Enable(false);
		root.Add(disabled).tag = "DisabledButton";
		GUIStyle style = new GUIStyle();
		style.fontSize = 20;
		root.Add(new NGEdit(L.LayoutCB, new Rect(0, -40, 400, 80), "NGExample/Edit", "secret", style, Tapped, true)).tag = "PasswordEdit";
	}

	void OnGUI()
	{
		root.Draw();
	}

	static void Tapped(NGElement element)
	{
		Rect r = element.GetPosition();
		float ratio = NGG.GetRatio();
		Debug.Log(element.tag + " tapped, drawn at " + new Rect(r.x * ratio, r.y * ratio, r.width * ratio, r.height * ratio));
	}
}
