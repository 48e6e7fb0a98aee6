// Stand-in for the Etcetera Android plug-in (prime31): picture picker, progress dialog and text to speech.
using System;
using UnityEngine;

public class EtceteraAndroid
{
	public static void initTTS()
	{
	}

	public static void promptForPictureFromAlbum(string name)
	{
		throw new NotImplementedException();
	}

	public static void promptToTakePhoto(string name)
	{
		throw new NotImplementedException();
	}

	public static void hideProgressDialog()
	{
		throw new NotImplementedException();
	}

	public static Texture2D textureFromFileAtPath(string filePath)
	{
		throw new NotImplementedException();
	}
}

public class EtceteraAndroidManager : MonoBehaviour
{
	public static event Action<string> albumChooserSucceededEvent;
	public static event Action<string> photoChooserSucceededEvent;
}
