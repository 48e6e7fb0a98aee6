// Stand-in for the player's process as the scripts reach it through System.Diagnostics.Process:
// killing the current process ends the app through the engine stand-in (Host.Kill), not the host's
// process: Application.Quit is already under way when the scripts kill it from OnApplicationQuit,
// and PlayerPrefs not saved by then are lost.
namespace System.Diagnostics
{
	public class Process
	{
		public static Process GetCurrentProcess() { return new Process(); }
		public void Kill() { UnityEngine.Host.Kill(); }
	}
}
