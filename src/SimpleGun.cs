using UnityEngine;

namespace MyUtils
{
	public class SimpleGun : MonoBehaviour {

		public void fire(Vector3 pos, Vector3 dir){
			throw new System.NotImplementedException();
		}
	}
}
