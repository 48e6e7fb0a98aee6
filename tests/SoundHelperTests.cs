/*
 * Runs the SoundQueue and AnimationSoundController on one object through simulated frames and
 * checks when each clip, animation and object removal happens. Speaker rebuilds the scene for each
 * test, and the tests step Host time to just before and just after each expected delay.
 */
using UnityEngine;
using Xunit;

public class SoundHelperTests
{
	static AudioClip a, b;

	// One object with the queue and the controller: "a" after 0.5 s and the clip "Wave" after 1 s.
	static AnimationSoundController Speaker()
	{
		AnimationSoundController c = null;
		// Stage.Clip makes 1000 samples a second, so 0.5 s is 500 samples; b gets the 1 s default.
		a = Stage.Clip("a", 0.5f);
		b = Stage.Clip("b");
		// The builder runs inside Load, so c is set when Load returns and the setting lists are
		// filled before the components wake.
		Stage.Load("Sounds", () =>
		{
			c = Stage.Add<AnimationSoundController>("Speaker");
			c.gameObject.AddComponent<AudioSource>();
			c.gameObject.AddComponent<SoundQueue>();
			var wave = new AnimationClip { name = "Wave" };
			c.gameObject.AddComponent<Animation>().AddClip(wave, "Wave");
			c.audioController.Add(new AnimationSoundController.audioSetting { audioClip = a, playAfterSeconds = 0.5f });
			c.animationController.Add(new AnimationSoundController.animationSetting { animation = wave, playAfterSeconds = 1f });
		});
		return c;
	}

	[Fact]
	public void QueuedClipsPlayInTurnActionsWaitTheirDelaysObjectsGoOnTimeOrFade()
	{
		AnimationSoundController c = Speaker();
		var log = new System.IO.StringWriter();
		System.IO.TextWriter was = System.Console.Out;
		System.Console.SetOut(log);
		try { Stage.Add<License>("License"); } finally { System.Console.SetOut(was); }
		Assert.Contains("Sample Author - http://blog.author.example", log.ToString());
		SoundQueue queue = c.GetComponent<SoundQueue>();
		queue.playSoundInQueue(a, false);
		queue.playSoundInQueue(b, false);
		Host.Frame();
		Assert.Equal(a, c.audio.clip);
		// This is just past the 0.5 s of a, so b must have started.
		Host.RunFor(0.52f);
		Assert.Equal(b, c.audio.clip);
		Assert.True(c.audio.isPlaying);
		// With the flag true, a takes over at the next frame while b is still playing.
		queue.playSoundInQueue(a, true);
		Host.Frame();
		Assert.Equal(a, c.audio.clip);

		// Lets a end so the later isPlaying checks only see what ButtonActionStart starts.
		Host.RunFor(0.6f);
		var timed = Stage.Add<DestroyAfterTime>("Timed");
		timed.waitTime = 1;
		var faded = Stage.Add<DestroyOnFadeCompletion>("Faded");
		faded.SendMessage("FadeCompleted");
		c.SendMessage("ButtonActionStart");
		Host.Frame();
		Assert.True(faded == null);
		Host.RunFor(0.45f);
		Assert.False(c.audio.isPlaying);
		Host.RunFor(0.1f);
		Assert.True(c.audio.isPlaying);
		Assert.False(c.animation.isPlaying);
		Assert.True(timed != null);
		Host.RunFor(0.55f);
		Assert.True(c.animation.IsPlaying("Wave"));
		Assert.True(timed == null);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NullClipIsDroppedWithoutAWaitAndSoundsOffSkipsSoundsOnly()
	{
		AnimationSoundController c = Speaker();
		SoundQueue queue = c.GetComponent<SoundQueue>();
		queue.playSoundInQueue(null, false);
		queue.playSoundInQueue(b, false);
		Host.Frames(2);
		Assert.Equal(b, c.audio.clip);
		// A clip lasts its length over the pitch: at pitch 2 "a" (0.5 s) gives way to "b" after 0.25 s.
		c.audio.pitch = 2;
		queue.playSoundInQueue(a, true);
		queue.playSoundInQueue(b, false);
		Host.Frame();
		Host.RunFor(0.27f);
		Assert.Equal(b, c.audio.clip);
		// Stopped so the check after the sounds-off run starts from silence.
		c.audio.Stop();

		PlayerPrefs.SetInt("SoundsActive", 0);
		c.SendMessage("ButtonActionStart");
		Host.RunFor(1.1f);
		Assert.False(c.audio.isPlaying);
		Assert.True(c.animation.IsPlaying("Wave"));
	}
}
