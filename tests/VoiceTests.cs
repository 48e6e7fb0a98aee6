/*
 * Checks that VoiceMorpher sets the voice of the object tagged PlayerMorph from its flags and
 * toggle messages, and that TimeScale changes Time.timeScale and the pitch of the source tagged
 * MouthTarget. Scene builds both fresh and runs one frame, and each change is followed by a frame
 * before the asserts.
 */
using UnityEngine;
using Xunit;

public class VoiceTests
{
	static VoiceMorpher morph;
	static TimeScale speed;
	static GameObject player, mouth;

	static void Scene()
	{
		Stage.Load("Morph", () =>
		{
			player = Stage.Make("Player");
			player.tag = "PlayerMorph";
			player.AddComponent<AudioSource>();
			player.AddComponent<AudioReverbZone>();
			player.AddComponent<AudioDistortionFilter>();
			player.AddComponent<AudioEchoFilter>();
			player.AddComponent<AudioChorusFilter>();
			morph = Stage.Add<VoiceMorpher>("Morpher");
			mouth = Stage.Make("Mouth");
			mouth.tag = "MouthTarget";
			mouth.AddComponent<AudioSource>();
			Stage.Add<AudioSource>("Dance").tag = "AnimatorControl";
			speed = Stage.Add<TimeScale>("TimeScale");
			speed.TimeScaleSlow = 0.5f;
			speed.TimeScaleFast = 2f;
		});
		// One frame so the components have run once before the baseline asserts.
		Host.Frame();
	}

	// Pitch, distortion level, echo and chorus on, reverb preset.
	static void AssertVoice(float pitch, float distortion, bool echo, bool chorus, AudioReverbPreset preset)
	{
		Assert.Equal(pitch, player.audio.pitch);
		Assert.Equal(distortion, player.GetComponent<AudioDistortionFilter>().distortionLevel);
		// The distortion filter is expected to be on exactly when its level is above zero.
		Assert.Equal(distortion > 0, player.GetComponent<AudioDistortionFilter>().enabled);
		Assert.Equal(echo, player.GetComponent<AudioEchoFilter>().enabled);
		Assert.Equal(chorus, player.GetComponent<AudioChorusFilter>().enabled);
		Assert.Equal(preset, player.GetComponent<AudioReverbZone>().reverbPreset);
	}

	[Fact]
	public void EachToggleSetsItsVoiceAndSlowAndFastSetTheTimeScale()
	{
		Scene();
		// Before any toggle the voice is plain.
		AssertVoice(1f, 0f, false, false, AudioReverbPreset.Off);
		morph.SendMessage("RobotOn");
		Host.Frame();
		AssertVoice(0.7f, 0.97f, true, true, AudioReverbPreset.Plain);
		Assert.Equal(17f, player.GetComponent<AudioEchoFilter>().delay);
		morph.SendMessage("GangsterOn");
		Host.Frame();
		AssertVoice(0.4f, 0.5f, false, false, AudioReverbPreset.Drugged);
		morph.SendMessage("MickeyOn");
		Host.Frame();
		AssertVoice(2f, 0.5f, false, true, AudioReverbPreset.Psychotic);
		morph.SendMessage("DevilOn");
		Host.Frame();
		AssertVoice(0.16f, 0.6f, true, true, AudioReverbPreset.Dizzy);
		Assert.Equal(6f, player.GetComponent<AudioChorusFilter>().dryMix);
		morph.SendMessage("CrazyOn");
		Host.Frame();
		AssertVoice(1.2f, 0.4f, false, true, AudioReverbPreset.Psychotic);
		Assert.Equal(0.7f, player.GetComponent<AudioChorusFilter>().depth);

		Assert.Equal(1.5f, mouth.audio.pitch);
		speed.SendMessage("ScaleToSlow");
		Host.Frame();
		// Tuples let one assert check the time scale and the mouth pitch together.
		Assert.Equal((0.5f, 0.25f), (Time.timeScale, mouth.audio.pitch));
		// The second ScaleToSlow turns slow back off, as the other test shows, so after
		// ScaleToFast the frame ends at a time scale of 2 and a mouth pitch of 3.
		speed.SendMessage("ScaleToSlow");
		speed.SendMessage("ScaleToFast");
		Host.Frame();
		Assert.Equal((2f, 3f), (Time.timeScale, mouth.audio.pitch));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ASecondToggleRestoresThePlainVoiceAndEarlierFlagsWin()
	{
		Scene();
		morph.SendMessage("DevilOn");
		Host.Frame();
		// Sending the same toggle again turns Devil off rather than reapplying it.
		morph.SendMessage("DevilOn");
		Host.Frame();
		AssertVoice(1f, 0f, false, false, AudioReverbPreset.Off);

		// Flags set together: the first in the order Robot, Gangster, Mickey, Devil, Crazy wins.
		morph.Robot = morph.Gangster = morph.Mickey = morph.Devil = morph.Crazy = true;
		// All flags are read on this frame, and the 0.7 pitch of Robot shows it is checked first.
		Host.Frame();
		Assert.Equal(0.7f, player.audio.pitch);
		morph.Robot = false;
		Host.Frame();
		Assert.Equal(0.4f, player.audio.pitch);
		morph.Gangster = false;
		Host.Frame();
		Assert.Equal(2f, player.audio.pitch);
		morph.Mickey = false;
		Host.Frame();
		Assert.Equal(0.16f, player.audio.pitch);

		// Slow wins over fast and clears it.
		speed.ScaleFast = speed.ScaleSlow = true;
		Host.Frame();
		Assert.Equal((0.5f, false), (Time.timeScale, speed.ScaleFast));
		speed.SendMessage("ScaleToSlow");
		Host.Frame();
		// A second ScaleToSlow while slow is on returns the time scale to 1 and the mouth pitch to
		// its starting 1.5.
		Assert.Equal((1f, 1.5f), (Time.timeScale, mouth.audio.pitch));
	}
}
