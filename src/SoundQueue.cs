using UnityEngine;
using System.Collections;

public class SoundQueue : MonoBehaviour
{
	public void playSoundInQueue( AudioClip ac, bool clearQueue )
	{
		// if we stop the audio, we clear everything else
		if (clearQueue)
		{
			if (audioQueue!=null)
			{
				audioQueue.Clear();
			}
			// Resetting the wait lets the new clip start on the next Update.
			m_waitTime = 0;
			audio.Stop();
		}
		
		if (audioQueue!=null) audioQueue.Enqueue(ac);
	}
	
	// Update is called once per frame
	void Update()
	{
		float dt = Time.deltaTime;
		m_waitTime -= dt;
		// The wait keeps falling while the queue is idle, so a clip queued later plays at once.
		if (audioQueue.Count>0 && m_waitTime<0)
		{
			AudioClip ac = (AudioClip)audioQueue.Peek();
			if (ac)
			{
				audio.clip = ac;
				audio.Play();
			}
			// The wait is clip length over pitch; a null entry is dropped with no wait.
			m_waitTime = ac ? ac.length / audio.pitch : 0;
			if (audioQueue!=null) audioQueue.Dequeue();
		}
	}
	
	private Queue audioQueue = new Queue();
	private float m_waitTime = 0;
}
