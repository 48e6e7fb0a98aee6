// Stand-in for the Unity engine: animation as timed state. A clip plays for its length in game time;
// nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationClip> m_clips = new Dictionary<string, AnimationClip>();
		string m_playing;
		float m_until;

		public void AddClip(AnimationClip clip, string newName) { m_clips[newName] = clip; }
		AnimationClip Find(string name)
		{
			if (m_clips.TryGetValue(name, out AnimationClip c)) return c;
			return clip != null && clip.name == name ? clip : null;
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationClip c = Find(animation);
			if (c == null) return false;
			m_playing = animation;
			m_until = Time.time + c.length;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// fadeLength is ignored and the clip starts at once, unlike Unity, which fades it in over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { m_playing = null; }

		public bool isPlaying { get { return m_playing != null && (Time.time < m_until || Find(m_playing).wrapMode == WrapMode.Loop); } }
		public bool IsPlaying(string name) { return isPlaying && m_playing == name; }
	}
}
