/*
 * Pushes a Rigidbody at random intervals, each push along world +Z or +X with a random strength.
 */
using UnityEngine;

public class EimerRandomForce : MonoBehaviour {
	public float MinimumWaitTime;
	public float MaximumWaittime;
	/// <summary>
	/// Seconds until the next push; the inspector value sets the first delay, and each push picks a
	/// new delay between the minimum and maximum.
	/// </summary>
	public float WaitTime;
	
	public Rigidbody Body;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		WaitTime -= Time.deltaTime;	
		
		if(WaitTime <= 0.0f)
		{
			Randomize();	
		}
	}
	
	void Randomize()
	{
		WaitTime = Random.Range(MinimumWaitTime, MaximumWaittime);
		
		// The integer Range excludes its upper bound, so Dir is 0 or 1, and each force is a whole
		// number from 200 to 999.
		int Dir = Random.Range(0,2);
		if(Dir == 0)
		{
			Vector3 Force = new Vector3(0.0f, 0.0f, Random.Range(200, 1000));
			Body.AddForce(Force);	
		}
		if(Dir == 1)
		{
			Vector3 Force = new Vector3(Random.Range(200, 1000), 0.0f, 0.0f);
			Body.AddForce(Force);
		}
		
	}
}
