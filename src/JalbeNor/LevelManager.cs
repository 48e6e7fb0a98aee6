using UnityEngine;
using System.Collections.Generic;

namespace JalbeNor{
	public class LevelManager : MonoBehaviour {

		public static LevelManager instance;
		public GameObject levelPage;
		public int currentPage;
		public int countPages;
		public List<GameObject> groupPages = new List<GameObject>();

		public void EnableGroupShowing(bool show){
			throw new System.NotImplementedException();
		}
	}
}
