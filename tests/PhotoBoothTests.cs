/*
 * Exercises the photo booth scene and the mode chooser. Booth builds the scene: a main camera, the
 * office's melt editor with its wrapper disabled, and a zaltaNixCamera whose GameObject fields are
 * filled by reflection. It then registers ModeChoose, points EXTERNAL_STORAGE at the stage folder,
 * and sets a 48 x 64 screen with two webcams, the back one showing red. The tests send booth
 * messages by name and check which button groups show, that a snapshot freezes the feed, and that
 * TakeDaSnap writes a screen-sized PNG before ModeChoose loads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhotoBoothTests
{
	static Texture2D Picture(Color color)
	{
		var picture = new Texture2D(4, 4);
		// Sixteen copies of the colour fill every pixel of the 4 x 4 texture.
		picture.SetPixels(Enumerable.Repeat(color, 16).ToArray());
		return picture;
	}

	/// <summary>
	/// Makes count new objects named name0, name1 and so on.
	/// </summary>
	static GameObject[] Objects(string name, int count) { return Enumerable.Range(0, count).Select(i => Stage.Make(name + i)).ToArray(); }

	// The booth in camera or picture mode, with the office's melt editor, its own wrapper off, and a
	// main camera.
	static zaltaNixCamera Booth(bool camera = true)
	{
		zaltaNixCamera booth = null;
		Stage.Load("FaceMorpherCam", () =>
		{
			Stage.Add<Camera>("Camera").tag = "MainCamera";
			Office.MeltEditor(Stage.Make("MeltHolder"), new Material(Shader.Find("Diffuse")));
			Office.MeltWrap.enabled = false;
			FaceMelt melt = Office.Melt;
			booth = Stage.Add<zaltaNixCamera>("Booth");
			// Each public GameObject field gets its own object, named after the field, so that the
			// activeSelf checks have something to toggle.
			foreach (var f in typeof(zaltaNixCamera).GetFields().Where(f => f.FieldType == typeof(GameObject))) f.SetValue(booth, Stage.Make(f.Name));
			booth.WrapPlane.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
			booth.FilePath = Stage.Add<UILabel>("FilePath");
			booth.FeedBackText = Stage.Add<UILabel>("FeedBack");
			booth.Sliders = Objects("Slider", 5);
			booth.Handlers = Objects("Handler", 2);
			booth.HideObjects = Objects("Hud", 1);
			booth.MeltControl = melt;
			booth.MeltScale = melt.Meltscale;
			booth.DragHandler = melt.Meltscale.GetComponent<Drag>();
			booth.RenderCamera = Camera.main;
			booth.CameraMode = camera;
			booth.baseRotation = Quaternion.identity;
		});
		Host.RegisterScene("ModeChoose", 1, () => { });
		// Snapshots go under this folder, in a subfolder named by AppName.
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Stage.Folder);
		// A screen 48 wide and 64 high: the PNG must match it, and the plane's x scale is 64 / 48
		// × 2.1 = 2.8.
		Host.SetScreen(48, 64);
		Host.SetWebCams(new WebCamDevice { name = "Back" }, new WebCamDevice { name = "Front" });
		Host.SetWebCamPicture("Back", Picture(Color.red));
		Host.Frame();
		return booth;
	}

	[Fact]
	public void TheWebcamFeedsThePlaneAndTakeDaSnapWritesTheScreenIntoStorage()
	{
		zaltaNixCamera booth = Booth();
		var cam = (WebCamTexture)booth.WrapPlane.renderer.material.mainTexture;
		Assert.True(cam.isPlaying && cam.deviceName == "Back");
		Assert.Equal(Color.red, cam.GetPixel(0, 0));
		// The plane takes the screen's aspect; the video's rotation angle turns it once.
		Assert.Equal(64f / 48 * 2.1f, booth.WrapPlane.transform.localScale.x, 4);
		// A video rotation of 90 turns the plane to 90 about y; two frames later it reads 90, not
		// 180.
		Host.SetWebCamRotation(90);
		Host.Frames(2);
		Assert.Equal(90f, booth.WrapPlane.transform.eulerAngles.y, 3);

		// SetTexture stops the feed, so the later black picture never reaches the texture, which
		// stays red.
		booth.SendMessage("SetTexture");
		Host.SetWebCamPicture("Back", Picture(Color.black));
		Host.Frame();
		Assert.False(cam.isPlaying);
		Assert.Equal(Color.red, cam.GetPixel(0, 0));
		Assert.True(booth.UseButton.activeSelf && !booth.TakeSnapShot.activeSelf);

		booth.SendMessage("EditPicture");
		Assert.True(booth.EditButtons.activeSelf && !booth.BGPlane.activeSelf && !booth.UseButton.activeSelf);
		// Retake plays the feed again.
		booth.SendMessage("ReTakeSnapshot");
		Host.Frame();
		Assert.True(cam.isPlaying && booth.TakeSnapShot.activeSelf);
		booth.SendMessage("SetTexture");
		booth.SendMessage("EditPicture");
		booth.SendMessage("MeltResult");
		Assert.True(booth.MeltButtons.activeSelf);
		booth.SendMessage("EditResult");
		Assert.True(booth.TransformButtons.activeSelf && !booth.MeltButtons.activeSelf);
		booth.SendMessage("MoveResult");
		// MoveResult shows the first two of the five sliders.
		Assert.Equal(new[] { true, true, false, false, false }, booth.Sliders.Select(s => s.activeSelf));
		booth.SendMessage("EditMoveResult");
		Assert.True(booth.Handlers[0].activeSelf && booth.DragHandler.enabled && !booth.Sliders[0].activeSelf);
		booth.SendMessage("SocialResult");
		Assert.True(booth.SaveModeButtons.activeSelf && !booth.TransformButtons.activeSelf && !booth.Handlers[0].activeSelf);

		// While "ModeChoose" loads the booth still updates with its camera released, as in Unity.
		Assert.Empty(Host.Exceptions);
		booth.SendMessage("TakeDaSnap");
		// 2.1 s allows time for the file to be written and for ModeChoose to load.
		Host.RunFor(2.1f);
		string file = Directory.GetFiles(System.IO.Path.Combine(Stage.Folder, zaltaNixCamera.AppName)).Single();
		var png = new Texture2D(1, 1);
		Assert.True(png.LoadImage(File.ReadAllBytes(file)));
		Assert.Equal((48, 64), (png.width, png.height));
		// The written file is also handed to Storage for a media scan.
		Assert.Contains(file, com.kauf.util.Storage.Scanned);
		Assert.False(cam.isPlaying);
		Assert.Equal("ModeChoose", Application.loadedLevelName);
	}

	[Fact]
	public void ALoadedOrPresetPictureOpensTheEditorOnceAndItsToolsStay()
	{
		// One run loads a picture through textureLoaded, the other uses PresetPictureMode with
		// SamplePhotos; each gets a fresh booth.
		foreach (bool preset in new[] { false, true })
		{
			zaltaNixCamera booth = Booth(false);
			booth.PresetPictureMode = preset;
			booth.Development = true;
			booth.SamplePhotos = new[] { Picture(Color.red) };
			if (!preset) booth.textureLoaded("face.png", Picture(Color.red));
			Host.RunFor(0.2f);
			Assert.True(booth.EditButtons.activeSelf && booth.EditMode);
			booth.SendMessage("EditMoveResult");
			Host.RunFor(0.2f);
			Assert.True(booth.Handlers[0].activeSelf && booth.DragHandler.enabled);
		}
	}

	[Fact]
	public void ChangeModeLeavesTheBoothAndTheModeLoaderSetsTheInputType()
	{
		zaltaNixCamera booth = Booth();
		booth.SendMessage("ChangeMode");
		Host.Frame();
		Assert.Equal("ModeChoose", Application.loadedLevelName);

		WebcamTest screen = null;
		// ModeChoose is built by hand with a CamModeLoader and a WebcamTest screen, which starts
		// the back camera.
		Stage.Load("ModeChoose", () =>
		{
			Stage.Add<CamModeLoader>("Loader");
			screen = Stage.Add<WebcamTest>("Screen");
			screen.gameObject.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		});
		Host.RegisterScene("Wack_MyBoss_Box_Camera_Office", 1, () => { });
		Host.SetWebCams(new WebCamDevice { name = "Back" }, new WebCamDevice { name = "Front" });
		Host.Frame();
		var cam = (WebCamTexture)screen.renderer.material.mainTexture;
		Assert.True(cam.isPlaying && cam.deviceName == "Back");
		// LibaryModeNormal stores LibaryInput as InputType and loads the office camera scene.
		GameObject.Find("Loader").SendMessage("LibaryModeNormal");
		Host.Frame();
		Assert.Equal("LibaryInput", PlayerPrefs.GetString("InputType"));
		Assert.Equal("Wack_MyBoss_Box_Camera_Office", Application.loadedLevelName);
	}
}
