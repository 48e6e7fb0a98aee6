/*
 * Moves the Jack object to a randomly chosen transform from Positions at random intervals, between
 * the minimum and maximum times.
 */
using UnityEngine;

public class Jack_Position_Randomizer : MonoBehaviour {
	public GameObject[] Positions;
	public int MaximumPositions = 0;
	public GameObject Jack;
	public float TimeToNewPositionMaximum;
	public float TimeToNewPositionMinimum;
	private float TimeLeft;
	// Use this for initialization
	void Start () {
		// Adds one per array entry, so MaximumPositions, starting from 0, becomes the array length
		// and serves as the exclusive upper bound in SetRandomPosition.
		foreach(GameObject va in Positions)
		{
			MaximumPositions++;
		}
		TimeLeft = Random.Range(TimeToNewPositionMinimum, TimeToNewPositionMaximum);
	}
	
	// Update is called once per frame
	void Update () {
		TimeLeft -= Time.deltaTime;
		if(TimeLeft <= 0.0f)
		{
			SetRandomPosition();	
		}
	}
	
	/// <summary>
	/// Resets the timer as well as moving Jack, so an external call also delays the next automatic
	/// move. The integer Range never returns MaximumPositions itself, so with four positions the
	/// index is 0 to 3.
	/// </summary>
	public void SetRandomPosition()
	{
		TimeLeft = Random.Range(TimeToNewPositionMinimum, TimeToNewPositionMaximum);
		Jack.transform.position = Positions[Random.Range(0, MaximumPositions)].transform.position;
		
	}
}
