/*
 * Adds holePoints to the score when an object carrying a Skeeball component enters this trigger,
 * plays any attached audio, and spawns fireworks at the ball.
 */
using UnityEngine;


public class SkeeBallHole : MonoBehaviour
{
	public GameObject fireworksGO;
	public int holePoints = 100;
	
	public void OnTriggerEnter(Collider col)
	{
		Skeeball skeeball = col.gameObject.GetComponent<Skeeball>();
		if(skeeball)
		{
			BaseGameManager.addPoints(holePoints);
			if(audio)
			{
				audio.Play();
			}
			Misc.createAndDestroyGameObject(fireworksGO, skeeball.transform.position, 2f);
		}
	}
}
