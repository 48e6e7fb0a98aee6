/*
 * Tests the pointer-driven rotation components in a bare scene built by Scene. That scene has an
 * orthographic main camera at z -10, plus knobs with box colliders so that a press can hit them.
 * Mouse turns world units into pixels at 48 per unit and runs one frame. Drag presses and moves
 * over two frames, and Release lets go in one. The tests cover following angles, the return to
 * rest after release, clamping to bounds, and TouchController giving a finger's button priority
 * over the mouse.
 */
using UnityEngine;
using Xunit;

public class MouseControlTests
{
	public class Pad : MonoBehaviour
	{
		public string log = "";
		/// <summary>
		/// Each callback appends one letter, so the log records the order of down, up and drag
		/// calls.
		/// </summary>
		void TouchOnDown(object p) { log += "D"; }
		void TouchOnUp(object p) { log += "U"; }
		void TouchOnDrag(object p) { log += "G"; }
	}

	// An orthographic camera 10 units high on an 800 x 480 screen: 48 pixels a unit, origin in the middle.
	static void Scene(System.Action build)
	{
		Stage.Load("Controls", () =>
		{
			var cam = Stage.Make("Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
			cam.gameObject.tag = "MainCamera";
			cam.orthographic = true;
			build();
		});
	}

	/// <summary>
	/// The collider is what lets a press at the knob's position pick it.
	/// </summary>
	static T Knob<T>(float x, float y) where T : MonoBehaviour
	{
		GameObject go = Stage.Make(typeof(T).Name, new Vector3(x, y, 0));
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Example: world (-6, 2) becomes pixel (400 - 288, 240 + 96) = (112, 336).
	/// </summary>
	static void Mouse(float x, float y) { Host.SetMouse(400 + 48 * x, 240 + 48 * y); Host.Frame(); }

	// Presses on (x, y), then moves the pointer by (dx, dy) with the button held.
	static void Drag(float x, float y, float dx, float dy)
	{
		Host.SetMouseButton(0, true);
		Mouse(x, y);
		Mouse(x + dx, y + dy);
	}

	static void Release() { Host.SetMouseButton(0, false); Host.Frame(); }

	static float Z(Component c) { return c.transform.eulerAngles.z; }

	[Fact]
	public void ClickedObjectsFollowThePointerAndTouchesReachTheButtonUnderThem()
	{
		oneAxisLookAtMouse look = null;
		oneAxisLookAtMouseAlwaysOn always = null;
		twoAxisRotateWithMouse two = null;
		Pad a = null, b = null;
		Scene(() =>
		{
			look = Knob<oneAxisLookAtMouse>(-6, 2);
			always = Stage.Add<oneAxisLookAtMouseAlwaysOn>("Always");
			always.transform.position = new Vector3(-4, 4, 0);
			two = Knob<twoAxisRotateWithMouse>(0, 2);
			a = Stage.Add<Pad>("A");
			a.transform.position = new Vector3(-2, -3, 0);
			b = Stage.Add<Pad>("B");
			b.transform.position = new Vector3(2, -3, 0);
			Stage.Add<CylaLia.TouchController>("Touch").buttons = new[] { a.transform, b.transform };
		});
		Host.SetAxis("Mouse X", 1);
		Drag(-6, 2, 2, 0);
		// look sits at (-6, 2) with the pointer straight right of it at (-4, 2), which reads as
		// 270 about z. always follows without any press: from (-4, 4) the pointer is straight
		// down, which reads as 180. Angles run up 0, left 90, down 180, right 270.
		Assert.Equal(270f, Z(look), 0.01f);
		Assert.Equal(180f, Z(always), 0.01f);
		// two sits at (0, 2), away from this press, so its yaw stays at 0 even though the axis is
		// set.
		Assert.Equal(0f, two.transform.eulerAngles.y, 0.01f);
		Release();
		Mouse(-6, 4);
		Assert.Equal(270f, Z(look), 0.01f);
		// After release, look keeps 270, while always turns to the pointer now on its left, 90.
		Assert.Equal(90f, Z(always), 0.01f);
		Host.SetAxis("Mouse X", 1);
		Drag(0, 2, 0, 0);
		// Held with Mouse X at 1, the knob turns back by 200/60 degrees, which eulerAngles reports
		// as 360 minus 3.33.
		Assert.Equal(360f - 200f / 60f, two.transform.eulerAngles.y, 0.01f);
		Release();

		// A touch on A wins over the mouse pressed on B; the held mouse drags on B once no finger is down.
		Host.SetTouches(new Touch { position = new Vector2(304, 96), phase = TouchPhase.Began });
		// Pixel (304, 96) is world (-2, -3), pad A's position.
		Drag(2, -3, 0.2f, 0);
		Host.SetTouches(new Touch { position = new Vector2(304, 96), phase = TouchPhase.Ended });
		Host.Frame();
		Assert.Equal("DU", a.log);
		// B received no down or up from the mouse press, only a single drag.
		Assert.Equal("G", b.log);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ReleasedObjectsTurnBackTheShorterWayRound()
	{
		oneAxisLookAtMouseReturnRotation one = null, pitch = null;
		twoAxisRotateWithMouseReturnRotation two = null;
		Scene(() =>
		{
			one = Knob<oneAxisLookAtMouseReturnRotation>(-4, 0);
			one.transform.eulerAngles = new Vector3(0, 0, 10);
			one.returnSpeed = 300;
			two = Knob<twoAxisRotateWithMouseReturnRotation>(4, 0);
			two.transform.eulerAngles = new Vector3(0, 10, 0);
			two.returnSpeed = 300;
			pitch = Knob<oneAxisLookAtMouseReturnRotation>(0, 3);
			pitch.axisToRotate = 1;
			pitch.returnSpeed = 300;
		});
		// 340 degrees: the pointer 20 degrees right of straight up.
		Drag(-4, 0, 0.684f, 1.879f);
		Assert.Equal(340f, Z(one), 0.1f);
		Release();
		// The release frame at returnSpeed 300 moves 5 degrees, which is 300 per second at 60
		// frames. It goes up through 360, the 30-degree way, and not the 330-degree way down.
		Assert.Equal(345f, Z(one), 0.1f);
		Host.Frames(5);
		// Five more frames of 5 degrees close the remaining 25, landing on 10.
		Assert.Equal(10f, Z(one), 0.01f);

		Mouse(4, 0);   // the pointer comes to the knob before the press, so its move turns nothing
		Drag(4, 0, 0, 0);
		// Each frame with Mouse X at 1 turns the knob 200/60 degrees, so six frames take 10 down
		// through 0 to 350.
		for (int i = 0; i < 6; i++) { Host.SetAxis("Mouse X", 1); Host.Frame(); }
		Assert.Equal(350f, two.transform.eulerAngles.y, 0.1f);
		Release();
		// It returns 5 degrees per frame: 355 on release, then three frames reach 10 across 0.
		Assert.Equal(355f, two.transform.eulerAngles.y, 0.1f);
		Host.Frames(3);
		Assert.Equal(10f, two.transform.eulerAngles.y, 0.01f);

		// Straight down turns it upside down about x; it comes back upright.
		Drag(0, 3, 0, -1);
		Assert.Equal(-1f, pitch.transform.up.y, 3);
		Release();
		// Forty frames at 5 degrees allow 200, more than the 180 needed, and it ends upright.
		Host.Frames(40);
		Assert.Equal(Vector3.up, pitch.transform.up);
	}

	[Fact]
	public void FollowingAnglesAreClampedToTheNearerBound()
	{
		oneAxisLookAtMouseWithBounding inRange = null;
		oneAxisLookAtMouseReturnRotationWithBounding wrapped = null;
		Scene(() =>
		{
			inRange = Knob<oneAxisLookAtMouseWithBounding>(-4, 0);
			inRange.minAngle = 90;
			inRange.maxAngle = 270;
			wrapped = Knob<oneAxisLookAtMouseReturnRotationWithBounding>(4, 0);
			wrapped.minAngle = 270;
			wrapped.maxAngle = 90;
		});
		// The pointer is 30 degrees left of up, which reads as 30. That is outside 90 to 270, 60
		// from 90 and 120 from 270, so it clamps to 90.
		Drag(-4, 0, -1, 1.732f);
		Assert.Equal(90f, Z(inRange), 0.01f);
		// Now 30 degrees right of up, 330: 60 from 270, so it clamps to 270.
		Mouse(-3, 1.732f);
		Assert.Equal(270f, Z(inRange), 0.01f);
		// Down-left at 150 lies inside the range and is kept.
		Mouse(-5, -1.732f);
		Assert.Equal(150f, Z(inRange), 0.1f);
		Release();

		// With min 270 and max 90 the allowed range wraps through 0. At 150 the pointer is 60 from
		// 90 and 120 from 270, so it clamps to 90.
		Drag(4, 0, -1, -1.732f);
		Assert.Equal(90f, Z(wrapped), 0.01f);
		Mouse(5, 1.732f);
		Assert.Equal(330f, Z(wrapped), 0.1f);
		// 210 is 60 from 270 and 120 from 90, so it clamps to 270.
		Mouse(5, -1.732f);
		Assert.Equal(270f, Z(wrapped), 0.01f);
	}
}
