/*
 * Pushes the named player away from a wall on contact, with an impulse along each contact normal
 * scaled by its speed.
 */
using UnityEngine;

public class WallBounce : MonoBehaviour
{
	public string playerName = "Player";
	
	void OnCollisionEnter(Collision col)
	{
		if( col.gameObject.name.Equals(playerName) )
		{
			foreach (ContactPoint contact in col.contacts)
			{
				Debug.Log("contact"+contact.normal);
				// Contacts whose normal points straight down are skipped.
				if (contact.normal != -Vector3.up)
				{
					contact.otherCollider.rigidbody.AddForce(-1*contact.normal*contact.otherCollider.rigidbody.velocity.magnitude, ForceMode.Impulse );
				}
			}
		}
	}
}
