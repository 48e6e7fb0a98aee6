using UnityEngine;

namespace MyUtils
{
	/// <summary>
	/// Shoots a copy of the bullet along dir, at most once every fireDelay seconds.
	/// </summary>
	public class SimpleGun : MonoBehaviour {

		public GameObject bulletPrefab;
		public float bulletSpeed = 20f;
		public float fireDelay = 0.5f;
		float m_nextFire;

		public void fire(Vector3 pos, Vector3 dir){
			if(Time.time < m_nextFire){
				return;
			}
			m_nextFire = Time.time + fireDelay;
			GameObject bullet = (GameObject)Instantiate(bulletPrefab, pos, Quaternion.LookRotation(dir));
			if(bullet.rigidbody){
				bullet.rigidbody.velocity = dir.normalized * bulletSpeed;
			}
		}
	}
}
