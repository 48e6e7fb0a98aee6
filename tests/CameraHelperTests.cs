/*
 * Builds a scene with a main camera 10 units behind the origin and one of each view helper, runs
 * 120 frames, then checks aiming, spinning, screen filling, edge walls, the power bar, rect
 * resizing and debug line drawing. The screen-point asserts are written for a screen 800 pixels
 * wide, and Host.DebugLines collects each drawn segment as text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraHelperTests
{
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// Compares by distance, so float drift in transforms does not fail the check; the message
		// prints both vectors.
		Assert.True((expected - actual).magnitude < tolerance, expected + " != " + actual);
	}

	[Fact]
	public void HelpersLookSpinFillTheViewPlaceWallsScaleBarsAndDrawLines()
	{
		Camera cam = null;
		SmoothLookAt look = null;
		Powerbar bar = null;
		GameObject spin = null, fill = null, left = null, right = null;
		Stage.Load("Helpers", () =>
		{
			cam = Stage.Make("Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
			cam.gameObject.tag = "MainCamera";
			Stage.Add<Frustum>("Frustum");
			left = Stage.Make("Left wall");
			right = Stage.Make("Right wall");
			look = Stage.Add<SmoothLookAt>("Look");
			look.target = Stage.Make("Target", new Vector3(10, 0, 10)).transform;
			spin = Stage.Add<Rotator>("Spin").gameObject;
			fill = Stage.Add<FillScreen>("Fill").gameObject;
			fill.GetComponent<FillScreen>().DistanceValue = 9.7f;
			bar = Stage.Add<Powerbar>("Bar");
			bar.state = Powerbar.State.Horizontal;
			bar.redTex = Stage.Add<GUITexture>("Red");
			bar.redTex.transform.localPosition = new Vector3(0.5f, 0.1f, 0);
			bar.redTex.transform.localScale = new Vector3(0.4f, 0.05f, 1);
		});
		Host.Frames(120);
		// After smoothing settles, the looker must face along (1,0,1), the direction from the
		// origin to the target at (10,0,10).
		Near(new Vector3(1, 0, 1).normalized, look.transform.forward);
		Assert.Equal(110f, spin.transform.eulerAngles.y, 0.01f);
		Assert.Equal(Vector3.zero, fill.transform.position);
		// Half the fill's scale is its corner, and it must project to screen point (800, 480) at
		// depth 10, so at z 0 the quad exactly covers the view.
		Near(new Vector3(800, 480, 10), cam.WorldToScreenPoint(Vector3.Scale(fill.transform.localScale, new Vector3(0.5f, 0.5f, 0))), 0.1f);
		Vector3 leftEdge = cam.ScreenToWorldPoint(new Vector3(0, 100, 5)), rightEdge = cam.ScreenToWorldPoint(new Vector3(800, 100, 5));
		// Each wall's up axis must be perpendicular to the line from the wall to the screen-edge
		// point at depth 5, so the walls lie along the left and right view edges.
		Assert.Equal(0f, Vector3.Dot(left.transform.up, leftEdge - left.transform.position), 3);
		Assert.Equal(0f, Vector3.Dot(right.transform.up, rightEdge - right.transform.position), 3);
		Assert.True(left.transform.up.x > 0 && right.transform.up.x < 0);

		bar.update(0.5f);
		// Half power halves the width from 0.4 to 0.2 and moves the center by 0.1, so the left
		// edge stays at 0.5 - 0.2 = 0.4 - 0.1 = 0.3.
		Near(new Vector3(0.4f, 0.1f, 0), bar.redTex.transform.localPosition, 0.0001f);
		Near(new Vector3(0.2f, 0.05f, 1), bar.redTex.transform.localScale, 0.0001f);
		// x and width are multiplied by 2, y and height by 0.5.
		Assert.Equal(new Rect(20, 10, 60, 20), Resizer.resizeRect(new Rect(10, 20, 30, 40), 2, 0.5f));
		Host.DebugLines.Clear();
		DebugX.DrawRect(new Rect(10, 20, 4, 6), Color.red);
		// The four edges of the rect from (10,20) to (14,26), in the order they are drawn.
		Assert.Equal(new[] { "(14.0, 26.0, 0.0) (10.0, 26.0, 0.0)", "(10.0, 26.0, 0.0) (10.0, 20.0, 0.0)",
			"(10.0, 20.0, 0.0) (14.0, 20.0, 0.0)", "(14.0, 20.0, 0.0) (14.0, 26.0, 0.0)" }, Host.DebugLines);
		Host.DebugLines.Clear();
		DebugX.DrawCube(Vector3.zero, Color.red, new Vector3(2, 2, 2));
		// A cube has 12 edges; Distinct means a segment drawn twice still counts once.
		Assert.Equal(12, Host.DebugLines.Distinct().Count());
		Assert.Empty(Host.Exceptions);
	}
}
