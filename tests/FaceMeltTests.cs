/*
 * Drives the face melt editor opened from the office menu. It covers dragging and scaling feature
 * handles, the mode buttons and sliders, presets and fine randomizing. It also covers the
 * capture-then-save flow, which writes a 300 by 400 PNG and brings the office back with GameType
 * Shared. The Editor helper sets the platform before opening, and on Android the shared image goes
 * under EXTERNAL_STORAGE, which is pointed at the stage folder. Host frames and RunFor let the
 * timed capture and save steps finish before the asserts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FaceMeltTests
{
	// The office's melt editor, opened from the menu on the platform given.
	static QualatraFaceMelt Editor(RuntimePlatform platform)
	{
		OfficeStage.Load("Home");
		// Pointing external storage at the stage folder puts the Android share where the test can
		// list it.
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Stage.Folder);
		Host.Platform = platform;
		Office.Menu.SendMessage("StartGameMelt");
		// One frame lets the menu open the editor before its wrapper is read.
		Host.Frame();
		return Office.MeltWrap;
	}

	static void AssertPng(string file, int width, int height)
	{
		// LoadImage resizes the 1 by 1 texture to the file's real size, so width and height come
		// from the PNG itself.
		var png = new Texture2D(1, 1);
		Assert.True(png.LoadImage(File.ReadAllBytes(file)));
		Assert.Equal((width, height), (png.width, png.height));
	}

	[Fact]
	public void EditingMovesAndScalesTheFeaturesAndSaveTextureWritesThePngAndReturnsToTheOffice()
	{
		QualatraFaceMelt w = Editor(RuntimePlatform.LinuxPlayer);
		FaceMelt melt = w.MeltControl;
		Transform forHead = melt.ForHead.transform;
		Assert.False(Office.Face.OfficeScene.activeSelf);
		Assert.True(forHead.gameObject.activeInHierarchy && w.EditButtons.activeSelf && !w.MeltButtons.activeSelf);

		// Move mode: the pressed handle follows the pointer.
		Vector3 p = Camera.main.WorldToScreenPoint(forHead.position);
		// Pressing on the handle's screen point and moving 40 pixels right must carry the handle
		// the same 40 pixels.
		Host.SetMouse(p.x, p.y);
		Host.SetMouseButton(0, true);
		Host.Frame();
		Host.SetMouse(p.x + 40, p.y);
		Host.Frame();
		Assert.Equal(p.x + 40, Camera.main.WorldToScreenPoint(forHead.position).x, 3);
		// Scale-minus mode: holding the handle shrinks its child.
		w.SendMessage("EditScaleResultMinus");
		// Holding the handle for 30 frames in scale-minus mode is expected to shrink its child to
		// between 0.7 and 0.85.
		Host.Frames(30);
		Host.SetMouseButton(0, false);
		Assert.InRange(melt.ChildForHead.transform.localScale.x, 0.7f, 0.85f);

		w.SendMessage("MeltResult");
		Assert.True(w.MeltButtons.activeSelf);
		w.SendMessage("ScaleResult");
		// Scale mode shows only the third and fourth sliders and hides the feature handles; rotate
		// mode shows only the fifth slider.
		Assert.Equal(new[] { false, false, true, true, false }, w.Sliders.Select(s => s.activeSelf));
		Assert.False(forHead.gameObject.activeSelf);
		w.SendMessage("RotateResult");
		Assert.Equal(new[] { false, false, false, false, true }, w.Sliders.Select(s => s.activeSelf));
		w.SendMessage("SocialResult");
		Assert.True(w.SaveModeButtons.activeSelf);
		w.SendMessage("scaleX");
		// scaleX sets the weights to (0.5, 1, 2) and turns on the second transform button.
		Assert.Equal(new Vector3(0.5f, 1, 2), w.ScaleHandler.scaleWeights);
		Assert.True(w.TranSformButtons[1].activeSelf);
		w.SendMessage("EditResult");
		Assert.True(w.TransformActive && !w.MeltButtons.activeSelf && !w.SaveModeButtons.activeSelf);

		// The preset moves each handle by its (x, y) and sets each child's scale.
		Vector3 chin = melt.Kinn.transform.position;
		melt.SendMessage("SetPreset");
		Assert.Equal(chin + new Vector3(0, -0.4f, 0), melt.Kinn.transform.position);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1), melt.ChildN.transform.localScale);
		melt.SendMessage("RandomizeMeltFine");
		// Fine randomizing keeps each handle within 0.05 of its null position, not of the preset
		// position.
		Assert.InRange(melt.Kinn.transform.position.y - melt.KinnNullPosition.y, -0.05f, 0.05f);
		Assert.InRange(melt.ForHead.transform.position.x - melt.ForHeadNullPosition.x, -0.05f, 0.05f);

		// saveImageTemp captures the placed face and fixes it: the placing plane and gestures go off.
		w.SendMessage("saveImageTemp");
		Host.RunFor(1.2f);
		// After 1.2 seconds the capture is done: placing and the move and scale gestures are off,
		// and the edit buttons and first hidden object are back.
		Assert.True(!w.PlacePlane.activeSelf && !w.ScaleScript.enabled && !w.MoveScript.enabled && w.EditButtons.activeSelf && w.HideObjects[0].activeSelf);

		w.SendMessage("SaveTexture");
		Host.RunFor(1.6f);
		// After 1.6 seconds filename must hold a 300 by 400 PNG, and the office must be back.
		AssertPng(w.filename, 300, 400);
		Assert.Equal("Shared", PlayerPrefs.GetString("GameType"));
		Assert.True(Office.Face.OfficeScene.activeSelf);
		Assert.False(Office.Menu.MeltHolder.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ResetMeltUndoesAPresetAndAndroidShareWritesIntoTheStorageFolder()
	{
		QualatraFaceMelt w = Editor(RuntimePlatform.Android);
		FaceMelt melt = w.MeltControl;
		Vector3 eye = melt.REye.transform.position;
		melt.SetPreset();
		// Two presets in a row still leave the chin only 0.4 below its null position, so the
		// preset is set from the null positions rather than added to the current ones.
		melt.SetPreset();
		Assert.Equal(melt.KinnNullPosition + new Vector3(0, -0.4f, 0), melt.Kinn.transform.position);
		// Reset returns the handles to their pre-preset positions and the child scales to one.
		melt.ResetMelt();
		Assert.Equal(eye, melt.REye.transform.position);
		Assert.Equal(Vector3.one, melt.ChildREye.transform.localScale);

		w.SendMessage("ShareImage");
		Host.RunFor(1.6f);
		// Exactly one file must appear in the AppName folder under the storage root.
		string file = Directory.GetFiles(System.IO.Path.Combine(Stage.Folder, QualatraFaceMelt.AppName)).Single();
		AssertPng(file, 300, 400);
		// Both storage utilities must have recorded the file, one as shared and one as scanned.
		Assert.Contains(file, com.elbera.util.Storage.Shared);
		Assert.Contains(file, com.kauf.util.Storage.Scanned);
		Assert.Equal("Shared", PlayerPrefs.GetString("GameType"));
		Assert.True(Office.Face.OfficeScene.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
