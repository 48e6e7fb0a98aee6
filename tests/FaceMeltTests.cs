using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FaceMeltTests
{
	static readonly string[] Handles = { "ForHead", "REye", "LEye", "Nose", "Mouth_R_", "Mouth_L_", "Mouth", "Kinn" };
	static readonly string[] Children = { "ChildForHead", "ChildREye", "ChildLEye", "ChildN", "ChildMR", "ChildML", "ChildM", "ChildK" };

	// The face rig: a main camera, and the feature handles (MyChild, a collider) under the "Root"
	// object that holds the scale and drag scripts.
	internal static FaceMelt Face(QualatraFaceMelt wrap)
	{
		var cam = Stage.Add<Camera>("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		var root = Stage.Make("Root");
		root.tag = "Root";
		root.AddComponent<Drag>();
		var melt = Stage.Add<FaceMelt>("FaceMelt");
		melt.Meltscale = root.AddComponent<ScaleMeltHandler>();
		melt.WrapManager = wrap;
		for (int i = 0; i < 8; i++)
		{
			var handle = Stage.Make(Handles[i], new Vector3(2 * i - 7, 1, 0));
			handle.transform.parent = root.transform;
			handle.AddComponent<BoxCollider>();
			var child = Stage.Make(Children[i]);
			handle.AddComponent<MyChild>().Child = child;
			typeof(FaceMelt).GetField(Handles[i]).SetValue(melt, handle);
			typeof(FaceMelt).GetField(Children[i]).SetValue(melt, child);
		}
		return melt;
	}

	internal static GameObject[] Objects(string name, int count) { return Enumerable.Range(0, count).Select(i => Stage.Make(name + i)).ToArray(); }

	static QualatraFaceMelt Scene(RuntimePlatform platform)
	{
		QualatraFaceMelt w = null;
		Stage.Load("Melt", () =>
		{
			w = Stage.Add<QualatraFaceMelt>("Wrap");
			foreach (var f in typeof(QualatraFaceMelt).GetFields().Where(f => f.FieldType == typeof(GameObject))) f.SetValue(w, Stage.Make(f.Name));
			w.Sliders = Objects("Slider", 5);
			w.HideObjects = Objects("Hud", 1);
			w.TranSformButtons = Objects("Scale", 2);
			w.MeltControl = Face(w);
			w.MeltScale = w.MeltControl.Meltscale;
			w.DragHandler = w.MeltScale.GetComponent<Drag>();
			w.RenderCamera = w.CaptrueRenderCamera = Camera.main;
			w.ScaleHandler = Stage.Add<TBPinchToScale>("Face");
			w.ScaleScript = w.ScaleHandler.gameObject.AddComponent<PinchRecognizer>();
			w.MoveScript = w.ScaleHandler.gameObject.AddComponent<DragRecognizer>();
			w.RotateScript = w.ScaleHandler.gameObject.AddComponent<TwistRecognizer>();
			w.resWidth = 60;
			w.resHeight = 80;
			w.filename = System.IO.Path.Combine(Stage.Folder, "face.png");
		});
		Host.RegisterScene("WrakMaster", 1, () => { });
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Stage.Folder);
		Host.Platform = platform;
		Host.Frame();
		return w;
	}

	static void AssertPng(string file, int width, int height)
	{
		var png = new Texture2D(1, 1);
		Assert.True(png.LoadImage(File.ReadAllBytes(file)));
		Assert.Equal((width, height), (png.width, png.height));
	}

	[Fact]
	public void EditingMovesAndScalesTheFeaturesAndSaveTextureWritesThePng()
	{
		QualatraFaceMelt w = Scene(RuntimePlatform.LinuxPlayer);
		FaceMelt melt = w.MeltControl;
		Transform forHead = melt.ForHead.transform;
		Assert.True(forHead.gameObject.activeSelf && w.EditButtons.activeSelf && !w.MeltButtons.activeSelf);

		// Move mode: the pressed handle follows the pointer.
		Vector3 p = Camera.main.WorldToScreenPoint(forHead.position);
		Host.SetMouse(p.x, p.y);
		Host.SetMouseButton(0, true);
		Host.Frame();
		Host.SetMouse(p.x + 40, p.y);
		Host.Frame();
		Assert.Equal(p.x + 40, Camera.main.WorldToScreenPoint(forHead.position).x, 3);
		// Scale-minus mode: holding the handle shrinks its child.
		w.SendMessage("EditScaleResultMinus");
		Host.Frames(30);
		Host.SetMouseButton(0, false);
		Assert.InRange(melt.ChildForHead.transform.localScale.x, 0.7f, 0.85f);

		w.SendMessage("MeltResult");
		Assert.True(w.MeltButtons.activeSelf);
		w.SendMessage("ScaleResult");
		Assert.Equal(new[] { false, false, true, true, false }, w.Sliders.Select(s => s.activeSelf));
		Assert.False(forHead.gameObject.activeSelf);
		w.SendMessage("RotateResult");
		Assert.Equal(new[] { false, false, false, false, true }, w.Sliders.Select(s => s.activeSelf));
		w.SendMessage("SocialResult");
		Assert.True(w.SaveModeButtons.activeSelf);
		w.SendMessage("scaleX");
		Assert.Equal(new Vector3(0.5f, 1, 2), w.ScaleHandler.scaleWeights);
		Assert.True(w.TranSformButtons[1].activeSelf);
		w.SendMessage("EditResult");
		Assert.True(w.TransformActive && !w.MeltButtons.activeSelf && !w.SaveModeButtons.activeSelf);

		melt.PresetName = Enumerable.Range(0, 51).Select(i => i / 100f).ToArray();
		melt.SendMessage("SetPreset");
		Assert.Equal(new Vector3(7.21f, 1.22f, 0), melt.Kinn.transform.position);
		Assert.Equal(new Vector3(0.48f, 0.49f, 0.5f), melt.ChildK.transform.localScale);
		melt.SendMessage("RandomizeMeltFine");
		Assert.All(Handles.Select((h, i) => ((GameObject)typeof(FaceMelt).GetField(h).GetValue(melt)).transform.position - new Vector3(2 * i - 7, 1, 0)), d => Assert.True(Mathf.Abs(d.x) <= 0.05f && Mathf.Abs(d.y) <= 0.05f && d.z == 0));

		// saveImageTemp captures the placed face and fixes it: the placing plane and gestures go off.
		w.SendMessage("saveImageTemp");
		Host.RunFor(1.2f);
		Assert.True(!w.PlacePlane.activeSelf && !w.ScaleScript.enabled && !w.MoveScript.enabled && w.EditButtons.activeSelf && w.HideObjects[0].activeSelf);

		w.SendMessage("SaveTexture");
		Host.RunFor(1.6f);
		AssertPng(System.IO.Path.Combine(Stage.Folder, "face.png"), 60, 80);
		Assert.Equal("Shared", PlayerPrefs.GetString("GameType"));
		Assert.Equal("WrakMaster", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ResetMeltUndoesAPresetAndAndroidShareWritesIntoTheStorageFolder()
	{
		QualatraFaceMelt w = Scene(RuntimePlatform.Android);
		FaceMelt melt = w.MeltControl;
		melt.PresetName = Enumerable.Repeat(0.3f, 51).ToArray();
		melt.SetPreset();
		melt.ResetMelt();
		Assert.Equal(new Vector3(-5, 1, 0), melt.REye.transform.position);
		Assert.Equal(Vector3.one, melt.ChildREye.transform.localScale);

		w.SendMessage("ShareImage");
		Host.RunFor(1.6f);
		string file = Directory.GetFiles(System.IO.Path.Combine(Stage.Folder, QualatraFaceMelt.AppName)).Single();
		AssertPng(file, 60, 80);
		Assert.Contains(file, com.elbera.util.Storage.Shared);
		Assert.Contains(file, com.kauf.util.Storage.Scanned);
		Assert.Equal("WrakMaster", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}
}
