// Stand-in for the Unity engine: what a coroutine can yield, and the handles the engine gives back.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
		internal virtual bool keepWaiting { get { return false; } }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
		internal override bool keepWaiting { get { return Time.time < until; } }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal YieldInstruction wait;
		internal int waitFrame;
		internal bool done;
		internal override bool keepWaiting { get { return !done; } }
	}

	/// <summary>
	/// AsyncOperation has only isDone here; Unity's also has progress, priority and
	/// allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		internal override bool keepWaiting { get { return !isDone; } }
	}
}
