/*
 * Exercises the face input handler under the Nix game type. Picking a sample or a device picture
 * puts it on the image plane, scaled to its aspect. A timed capture then renders the fitted face
 * into the face and head materials. Scene buttons reload the office under a new GameType. Messages
 * are sent by name with SendMessage, and Host.Platform chooses between the Android picker and the
 * editor's development texture.
 */
using System.IO;
using IOPath = System.IO.Path;
using UnityEngine;
using Xunit;

public class FaceInputTests
{
	[Fact]
	public void ASampleFaceIsFittedRenderedIntoTheFaceMaterialAndTheOfficeShows()
	{
		OfficeStage.Load("Nix");
		WrackInputHandler face = Office.Face;
		Assert.True(face.InputHolder.activeSelf);
		Assert.False(face.OfficeScene.activeSelf);
		face.SendMessage("SetSample1");
		Assert.Same(face.Sample1Texture, Office.ImagePlane.renderer.sharedMaterial.mainTexture);
		// As the device pictures below show, z carries height over width; the sample is expected
		// to give 0.75 on both the plane and the handler's base scale.
		Assert.Equal(new Vector3(1, 1, 0.75f), Office.ImagePlane.transform.localScale);
		Assert.Equal(new Vector3(1, 1, 0.75f), face.ScalingHandler.baseScale);
		// After 1.1 seconds the capture has run: a 128-pixel-wide texture whose corner still shows
		// the capture camera's background color.
		Host.RunFor(1.1f);
		var shot = (Texture2D)Office.FaceHolder.renderer.sharedMaterial.mainTexture;
		Assert.Equal(128, shot.width);
		Assert.Equal(face.CaptrueRenderCamera.backgroundColor, shot.GetPixel(5, 5));
		Assert.Same(shot, Office.Head.renderer.sharedMaterial.mainTexture);
		Assert.True(face.OfficeScene.activeSelf);
		Assert.False(face.InputManager.activeSelf);
		Assert.True(face.OfficeAmbientSound.isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Writes a blank PNG of the given size into the stage folder and returns its path, for the
	/// Android picker to hand back.
	/// </summary>
	static string Png(string name, int width, int height)
	{
		string path = IOPath.Combine(Stage.Folder, name);
		File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
		return path;
	}

	[Fact]
	public void AlbumAndCameraPicturesOnAndroidAndTheEditorPictureLandOnThePlane()
	{
		OfficeStage.Load("Nix");
		WrackInputHandler face = Office.Face;
		Host.Platform = RuntimePlatform.Android;
		EtceteraAndroid.DevicePicture = Png("album.png", 40, 20);
		face.SendMessage("getfromGallery");
		Assert.Equal(new Vector2(40, 20), face.LoadedTextureSize);
		// A 40 by 20 picture gives a z scale of 20 / 40 = 0.5; the 20 by 40 camera photo below
		// gives 40 / 20 = 2.
		Assert.Equal(new Vector3(1, 1, 0.5f), face.ScalingHandler.baseScale);
		Assert.True(face.PlacingMask.activeSelf);
		EtceteraAndroid.DevicePicture = Png("photo.png", 20, 40);
		face.SendMessage("getfromCamera");
		Assert.Equal(20, Office.ImagePlane.renderer.sharedMaterial.mainTexture.width);
		Assert.Equal(new Vector3(1, 1, 2f), Office.ImagePlane.transform.localScale);
		// The camera path also stores the photo as a JPG in the persistent data folder.
		Assert.True(File.Exists(IOPath.Combine(Application.persistentDataPath, "photo.jpg")));

		Host.Platform = RuntimePlatform.WindowsEditor;
		face.SendMessage("getfromGallery");
		Assert.Same(face.DevelopmentTexture, Office.ImagePlane.renderer.sharedMaterial.mainTexture);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SceneButtonsReloadTheOfficeWithTheirGameType()
	{
		OfficeStage.Load("Boxing");
		Assert.False(Office.Face.InputManager.activeSelf);
		Office.Face.SendMessage("SelectionScene");
		// Two frames let the reload finish before the GameType and active objects are read.
		Host.Frames(2);
		Assert.Equal("Nix", PlayerPrefs.GetString("GameType"));
		Assert.True(Office.Face.InputHolder.activeInHierarchy);
		Office.Face.SendMessage("MainScene");
		Host.Frames(2);
		Assert.Equal("Home", PlayerPrefs.GetString("GameType"));
		Assert.True(Office.Face.OfficeScene.activeSelf);
		// An ad finish reloads Home unless LoadSelectionScene is set, in which case it goes to the
		// Nix selection with the office hidden.
		Office.Face.SendMessage("QualatraVideoAdFinished", true);
		Host.Frames(2);
		Assert.Equal("Home", PlayerPrefs.GetString("GameType"));
		Office.Face.LoadSelectionScene = true;
		Office.Face.SendMessage("QualatraVideoAdFinished", true);
		Host.Frames(2);
		Assert.Equal("Nix", PlayerPrefs.GetString("GameType"));
		Assert.False(Office.Face.OfficeScene.activeSelf);
	}
}
