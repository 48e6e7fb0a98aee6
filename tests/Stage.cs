using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a scene as the engine loads one: the objects are made and their inspector fields set inside
// the scene builder, then the engine wakes them all.
static class Stage
{
	public static string Folder;

	public static void Load(string scene, Action build)
	{
		Folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "boss-tests", Guid.NewGuid().ToString("N"));
		Host.Reset(System.IO.Path.Combine(Folder, "Data"), System.IO.Path.Combine(Folder, "Persistent"));
		Host.RegisterScene(scene, 0, build);
		Host.LoadScene(scene);
	}

	public static GameObject Make(string name, Vector3 position = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	public static T Add<T>(string name) where T : Component { return Make(name).AddComponent<T>(); }

	public static AudioClip Clip(string name, float seconds = 1f) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false); }
}
