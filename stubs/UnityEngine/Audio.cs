// Stand-in for the Unity engine: audio as timed state. Nothing is heard; a source is playing for its
// clip's length over its pitch (for ever when looping), one-shots included, counted in unscaled time.
// The filters and the reverb zone only hold their settings.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public bool loop;
		float m_until = -1f, m_oneShotsUntil = -1f;
		bool m_playing;

		static float Now { get { return Time.unscaledTime; } }
		static float Duration(AudioClip c, float pitch) { return c == null ? 0f : c.length / Mathf.Max(Mathf.Abs(pitch), 0.01f); }

		public bool isPlaying
		{
			get { return (m_playing && (loop || Now < m_until)) || Now < m_oneShotsUntil; }
		}
		public float time { get { return m_playing && clip != null ? Mathf.Repeat((Now - (m_until - Duration(clip, pitch))) * pitch, clip.length) : 0f; } }

		public void Play()
		{
			if (clip == null) return;
			m_playing = true;
			m_until = Now + Duration(clip, pitch);
		}
		public void Stop() { m_playing = false; m_oneShotsUntil = -1f; }
		public void Pause() { m_playing = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		/// <summary>
		/// volumeScale is ignored in this stub, so only the clip's length and the current pitch
		/// count, while Unity plays the one-shot at the source's volume times volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			m_oneShotsUntil = Mathf.Max(m_oneShotsUntil, Now + Duration(clip, pitch));
		}
	}

	public enum AudioReverbPreset { Off, Generic, PaddedCell, Room, Bathroom, Livingroom, Stoneroom, Auditorium, Concerthall, Cave, Arena, Hangar, CarpetedHallway, Hallway, StoneCorridor, Alley, Forest, City, Mountains, Quarry, Plain, ParkingLot, SewerPipe, Underwater, Drugged, Dizzy, Psychotic, User }

	public class AudioReverbZone : Behaviour
	{
		public AudioReverbPreset reverbPreset = AudioReverbPreset.Generic;
	}
	public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000f; }
	public class AudioHighPassFilter : Behaviour { public float cutoffFrequency = 5000f; }
	public class AudioEchoFilter : Behaviour
	{
		public float delay = 500f, decayRatio = 0.5f, wetMix = 1f, dryMix = 1f;
	}
	public class AudioDistortionFilter : Behaviour { public float distortionLevel = 0.5f; }
	public class AudioChorusFilter : Behaviour
	{
		public float dryMix = 0.5f, wetMix1 = 0.5f, wetMix2 = 0.5f, wetMix3 = 0.5f, delay = 40f, rate = 0.8f, depth = 0.03f, feedback;
	}
}
