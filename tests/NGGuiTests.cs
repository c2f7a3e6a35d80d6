using UnityEngine;
using Xunit;

// Job 21: the NG immediate-mode GUI library, drawn from a component's OnGUI as a game would.
public class NGGuiTests
{
	class NGHost : MonoBehaviour
	{
		public NGElement root;
		void OnGUI() { root.Draw(); }
	}

	static void Draw(NGElement root)
	{
		new GameObject("NGHost").AddComponent<NGHost>().root = root;
	}

	[Fact]
	public void Layout_PlacesRectsByAnchorInsideTheParent()
	{
		Rect parent = new Rect(10, 20, 100, 50);
		Assert.Equal(new Rect(15, 27, 30, 10), NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, parent, NG.NGGUI.LAYOUT.LayoutLT, new Rect(5, 7, 30, 10)));
		Assert.Equal(new Rect(45, 40, 30, 10), NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, parent, NG.NGGUI.LAYOUT.LayoutCC, new Rect(0, 0, 30, 10)));
		Assert.Equal(new Rect(78, 58, 30, 10), NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, parent, NG.NGGUI.LAYOUT.LayoutRB, new Rect(-2, -2, 30, 10)));
	}

	[Fact]
	public void Element_ChildIsLaidOutInDesignUnitsInsideItsParent()
	{
		Screen.width = 1920;
		try
		{
			Assert.Equal(1.5f, NGG.GetRatio());
			// The root lays out against the screen in design units: 1920 / 1.5 = 1280 wide.
			NGElement root = new NGElement(NG.NGGUI.LAYOUT.LayoutRT, new Rect(0, 0, 200, 100));
			NGElement child = root.Add(new NGElement(NG.NGGUI.LAYOUT.LayoutCB, new Rect(0, 0, 50, 20)));
			Assert.Equal(new Rect(1080, 0, 200, 100), root.GetPosition());
			Assert.Equal(new Rect(1155, 80, 50, 20), child.GetPosition());
		}
		finally { Screen.width = 1280; }
	}

	[Fact]
	public void Button_CallsItsFunctionOnlyForAClickInsideItsScaledAreaWhileEnabled()
	{
		Engine.Reset();
		Screen.width = 1920;
		try
		{
			int clicks = 0;
			NGButton button = new NGButton(NG.NGGUI.LAYOUT.LayoutLT, new Rect(100, 100, 200, 50), null, e => clicks++);
			Draw(button);
			Engine.GuiClick(new Vector2(140, 140));	// design (93, 93): inside only if unscaled
			Engine.Step(0.05f);
			Assert.Equal(0, clicks);
			Engine.GuiClick(new Vector2(300, 200));	// design (200, 133)
			Engine.Step(0.05f);
			Assert.Equal(1, clicks);
			button.Enable(false);
			Engine.GuiClick(new Vector2(300, 200));
			Engine.Step(0.05f);
			Assert.Equal(1, clicks);
		}
		finally { Screen.width = 1280; Engine.Reset(); }
	}

	[Fact]
	public void Edit_TapOnItsBackgroundCallsItsFunctionAndKeepsItsText()
	{
		Engine.Reset();
		NGElement tapped = null;
		NGEdit edit = new NGEdit(NG.NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 300, 60), "Test/EditBG", "secret", new GUIStyle(), e => tapped = e, true);
		Draw(edit);
		Engine.GuiClick(new Vector2(10, 10));
		Engine.Step(0.05f);
		Assert.Same(edit, tapped);
		edit.ChangeText("other");
		Assert.Equal("other", edit.GetText());
		Engine.Reset();
	}

	[Fact]
	public void Math_Angle180IsSignedAndEqualUsesTheTolerance()
	{
		Assert.Equal(90f, NGMath.Angle180(new Vector2(0, 1), new Vector2(1, 0)), 3);
		Assert.Equal(-90f, NGMath.Angle180(new Vector2(1, 0), new Vector2(0, 1)), 3);
		Assert.Equal(180f, Mathf.Abs(NGMath.Angle180(new Vector2(-1, 0), new Vector2(1, 0))), 3);
		Assert.True(NGMath.Equal(1f, 1.04f, 0.05f));
		Assert.False(NGMath.Equal(1f, 1.06f, 0.05f));
	}
}
