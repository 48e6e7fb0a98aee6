/*
 * Checks the menu's game starts. Messages are sent by name, then time is advanced to watch the
 * office switch over, the camera ride, the countdown and the ambient sound. The Mole test also
 * goes through the Android video-ad gate, face selection and a reload through MainScene. VideoAds
 * is registered under the name QualatraVideoAds and records which object asked for an ad.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartGameBoxingSetsTheOfficeUpRidesTheCameraAndPlaysAmbienceWhileTheRoundRuns()
	{
		OfficeStage.Load("Home");
		PunchMyBossMenuControl menu = Office.Menu;
		menu.SendMessage("StartGameBoxing");
		Assert.Equal("Boxing", PlayerPrefs.GetString("GameType"));
		Assert.True(menu.JackBoxBoxing.activeSelf);
		Assert.False(menu.MainMenu.activeSelf);
		Assert.True(menu.Spots.activeSelf);
		Assert.Same(menu.BoxingBackGround, menu.FlipChartRenderer.sharedMaterial.mainTexture);
		Assert.Same(menu.BoxingIntroSound, menu.IntroAudio.clip);
		Assert.True(menu.IntroAudio.isPlaying);
		// After 1.1 s the ride has reached its end marker and the flip chart has turned over, so
		// its up vector points down.
		Host.RunFor(1.1f);
		Assert.Equal(Office.CamAnimation.endMarker.position, Camera.main.transform.position);
		Assert.True(Office.Round.CountDown);
		Assert.False(menu.FlipChartScript.DoFlip);
		Assert.Equal(-1f, menu.FlipChartScript.transform.up.y, 3);
		// Three seconds further on, the ambient loop is playing one of the random boxing clips.
		Host.RunFor(3f);
		Assert.True(menu.AmbientSound.isPlaying);
		Assert.Contains(menu.AmbientSound.clip, menu.BoxingAmbientSoundRandom);
		// Thirteen more seconds take it past the 10-second round, after which the ambience has
		// stopped.
		Host.RunFor(13f);
		Assert.True(Office.Round.RoundFinished);
		Assert.False(menu.AmbientSound.isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	class VideoAds : MonoBehaviour
	{
		public GameObject Caller;
		/// <summary>
		/// Reached by SendMessage; keeping the caller lets the test check that the menu object made
		/// the request.
		/// </summary>
		void QualatraShowVideoAdTimed(GameObject caller) { Caller = caller; }
	}

	[Fact]
	public void MoleRidesToTheMoleMarkerAndSelectionWaitsForTheVideoAdOnAndroid()
	{
		OfficeStage.Load("Home");
		Office.Menu.SendMessage("StartGameMole");
		Assert.True(Office.Menu.Mole.activeSelf);
		Host.RunFor(2f);
		Assert.Equal(Office.CamAnimation.MoleCamendMarker.position, Camera.main.transform.position);
		Assert.True(Office.Round.CountDown);

		Host.Platform = RuntimePlatform.Android;
		VideoAds ads = Stage.Add<VideoAds>("QualatraVideoAds");
		// On Android, GameType stays Mole until QualatraVideoAdFinished arrives; then it becomes
		// Nix and the face input shows.
		Office.Menu.SendMessage("SelectionScene");
		Host.Frame();
		Assert.Same(Office.Menu.gameObject, ads.Caller);
		Assert.Equal("Mole", PlayerPrefs.GetString("GameType"));
		Office.Menu.SendMessage("QualatraVideoAdFinished", true);
		Host.Frame();
		Assert.Equal("Nix", PlayerPrefs.GetString("GameType"));
		Assert.True(Office.Face.InputHolder.activeInHierarchy);

		// On the editor platform, SelectionScene takes effect without the ad round trip.
		Host.Platform = RuntimePlatform.WindowsEditor;
		Office.Face.SendMessage("SetSample2");
		Host.RunFor(1.1f);
		Texture face = Office.FaceHolder.renderer.sharedMaterial.mainTexture;
		Assert.NotNull(face);
		Office.Menu.SendMessage("SelectionScene");
		Host.Frames(2);
		Assert.False(Office.Face.OfficeScene.activeSelf);
		PunchMyBossMenuControl before = Office.Menu;
		before.SendMessage("MainScene");
		Host.Frame();
		// MainScene reloads the scene: the old menu compares equal to null as a destroyed Unity
		// object, and a new one exists.
		Assert.True(before == null && Office.Menu != null);
		// The face material is an asset: the reloaded office keeps the face.
		Assert.Same(face, Office.Head.renderer.sharedMaterial.mainTexture);
		Assert.Empty(Host.Exceptions);
	}
}
