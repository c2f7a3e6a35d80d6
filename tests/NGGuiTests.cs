/*
 * Exercises the NG immediate-mode GUI: anchor-based Layout, element trees, a sample scene drawn
 * from OnGUI and the NGMath helpers. The sample scene's taps are checked through the lines it
 * writes to the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The NG immediate-mode GUI library, drawn from a component's OnGUI as a game would.
public class NGGuiTests
{
	[Fact]
	public void Layout_PlacesRectsByAnchorInsideTheParent()
	{
		// Worked anchors in a parent at (10,20) sized 100x50: LT adds the offset, 15,27; CC
		// centres, 10+(100-30)/2=45 and 20+(50-10)/2=40; RB gives 10+100-30-2=78 and
		// 20+50-10-2=58.
		Rect parent = new Rect(10, 20, 100, 50);
		Assert.Equal(new Rect(15, 27, 30, 10), NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, parent, NG.NGGUI.LAYOUT.LayoutLT, new Rect(5, 7, 30, 10)));
		Assert.Equal(new Rect(45, 40, 30, 10), NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, parent, NG.NGGUI.LAYOUT.LayoutCC, new Rect(0, 0, 30, 10)));
		Assert.Equal(new Rect(78, 58, 30, 10), NG.NGGUI.Layout(NG.NGGUI.LAYOUT.LayoutLT, parent, NG.NGGUI.LAYOUT.LayoutRB, new Rect(-2, -2, 30, 10)));
	}

	[Fact]
	public void Element_BuiltWithoutArgumentsTakesAChildAndDraws()
	{
		NGButton button = new NGButton();
		NGElement child = button.Add(new NGButton());
		button.Draw();
		Assert.Same(child, button.childs[0]);
	}

	[Fact]
	public void Example_OnlyTheEnabledButtonAndTheEditAnswerTapsInsideTheirScaledRects()
	{
		Engine.Reset();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// Output is captured to a private writer, and the finally block restores the console,
			// a 1280x720 screen and the engine for later tests.
			NGExample.Register();
			Engine.LoadLevelNow(NGExample.Level);
			// Inside the button, inside its unscaled design rect only, on the disabled button (the
			// middle), on the edit field.
			new Player(TextWriter.Null).Do("tap 960 720", "tap 450 870", "tap", "tap 960 360");
		}
		finally
		{
			Console.SetOut(console);
			Screen.width = 1280;
			Screen.height = 720;
			Engine.Reset();
		}
		Assert.Equal(new[] {
			"Button tapped, drawn at (x:660.0, y:300.0, width:600.0, height:120.0)",
			"PasswordEdit tapped, drawn at (x:660.0, y:660.0, width:600.0, height:120.0)" },
			log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void Math_Angle180IsSignedAndEqualUsesTheTolerance()
	{
		// The sign follows the turn direction, so swapping the vectors gives -90, and opposite
		// vectors are compared by absolute value.
		Assert.Equal(90f, NGMath.Angle180(new Vector2(0, 1), new Vector2(1, 0)), 3);
		Assert.Equal(-90f, NGMath.Angle180(new Vector2(1, 0), new Vector2(0, 1)), 3);
		Assert.Equal(180f, Mathf.Abs(NGMath.Angle180(new Vector2(-1, 0), new Vector2(1, 0))), 3);
		// 0.04 lies within the 0.05 tolerance and 0.06 does not.
		Assert.True(NGMath.Equal(1f, 1.04f, 0.05f));
		Assert.False(NGMath.Equal(1f, 1.06f, 0.05f));
	}
}
