using UnityEngine;
using System.Collections.Generic;

namespace JalbeNor{
	/// <summary>
	/// The level manager page: its group pages, and the level page of the group picked.
	/// </summary>
	public class LevelManager : MonoBehaviour {

		public static LevelManager instance;
		public GameObject levelPage;
		public int currentPage;
		public int countPages;
		public List<GameObject> groupPages = new List<GameObject>();

		void Awake(){
			instance = this;
		}

		// Shows the group pages and hides the level page, or the other way round.
		public void EnableGroupShowing(bool show){
			foreach (GameObject page in groupPages){
				page.SetActive(show);
			}
			levelPage.SetActive(!show);
		}
	}
}
