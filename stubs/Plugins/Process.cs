// Stand-in for the player's process as the scripts reach it through System.Diagnostics.Process:
// killing the current process ends the app, which here is the engine stand-in's Application.Quit
// (already under way when the scripts kill it from OnApplicationQuit), not the host's process.
namespace System.Diagnostics
{
	public class Process
	{
		public static Process GetCurrentProcess() { return new Process(); }
		public void Kill() { UnityEngine.Application.Quit(); }
	}
}
