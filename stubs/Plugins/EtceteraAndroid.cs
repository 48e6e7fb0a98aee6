// Stand-in for the Etcetera Android plug-in (prime31): picture picker, progress dialog and text to speech.
// The device's picture is the file DevicePicture names: a prompt for a picture from the album or the
// camera copies it under persistentDataPath with the name given and raises the chooser's succeeded
// event with that path; with no picture the user has cancelled and no event comes. Speech and the
// progress dialog do nothing here.
using System;
using System.IO;
using UnityEngine;

public class EtceteraAndroid
{
	public static string DevicePicture;

	public static void initTTS()
	{
	}

	public static void promptForPictureFromAlbum(string name)
	{
		string path = Pick(name);
		if (path != null) EtceteraAndroidManager.Raise(true, path);
	}

	public static void promptToTakePhoto(string name)
	{
		string path = Pick(name);
		if (path != null) EtceteraAndroidManager.Raise(false, path);
	}

	static string Pick(string name)
	{
		if (DevicePicture == null || !File.Exists(DevicePicture)) return null;
		string path = System.IO.Path.Combine(Application.persistentDataPath, name);
		File.Copy(DevicePicture, path, true);
		return path;
	}

	public static void hideProgressDialog()
	{
	}

	public static Texture2D textureFromFileAtPath(string filePath)
	{
		var texture = new Texture2D(1, 1);
		return File.Exists(filePath) && texture.LoadImage(File.ReadAllBytes(filePath)) ? texture : null;
	}
}

public class EtceteraAndroidManager : MonoBehaviour
{
	public static event Action<string> albumChooserSucceededEvent;
	public static event Action<string> photoChooserSucceededEvent;

	internal static void Raise(bool album, string path)
	{
		Action<string> handlers = album ? albumChooserSucceededEvent : photoChooserSucceededEvent;
		if (handlers != null) handlers(path);
	}
}
