/*
 * Handles the Escape key for the whole app through a single instance that persists across scenes.
 * When the key is released on an ad scene, the app quits one frame later; anywhere else,
 * myloadLevel runs half a second later. myloadLevel picks its action from which named objects are
 * active and which scene is loaded: it opens the quit menu, swaps the level manager and entry page
 * objects, resets the level manager to page 1, or loads another scene. It also sets FromEnrty,
 * which ShowPreAd reads to decide between continuing and quitting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace JalbeNor{
	public class QuitButtonController : MonoBehaviour {
		
		public bool printDebug = false;
		private bool dieApp = false;
		
		public bool isScenesGame = false;
		public int nextLevel;
		private int sceneGameWithEntryManagerInSameScene = 0;
		
		public string sceneName = "Entry_Page";
		public string activatePrefabInScene = "ENTRY_PAGE";
		public int setToFront = -20000000;
		
		private bool escapeClicked = false;
		
		void Awake()
		{
			// A second copy arriving with a newly loaded scene destroys itself, so the instance
			// kept by DontDestroyOnLoad in Start stays the only one.
			if (FindObjectsOfType(GetType()).Length >= 2)
			{
				Destroy(gameObject);
			}
		}
		
		void Start(){
			DontDestroyOnLoad(transform.gameObject);
			
			// Start runs once for the surviving instance, so this flag keeps the value from the
			// first scene; myloadLevel reads it later.
			if(isScenesGame && Application.loadedLevelName == "Entry_Page and Level_Manager"){
				sceneGameWithEntryManagerInSameScene = 1;
			}
			else{
				sceneGameWithEntryManagerInSameScene = 0;
			}
			
			// FromEnrty starts at 0, so ShowPreAd loads its next level until one of the quit-menu
			// branches below sets it to 1.
			PlayerPrefs.SetInt("FromEnrty", 0);
		}
		
		
		void Update() {
			// escapeClicked is true only on the frame the key is released; key-down frames and
			// frames with no Escape activity return early, so one press triggers one action.
			escapeClicked = false;
			if (Input.GetKeyDown(KeyCode.Escape)){
			}
			else if (Input.GetKeyUp(KeyCode.Escape)){ 
				escapeClicked = true;
			}
			else{
				return;
			}
			if(escapeClicked){
				if(printDebug){Debug.Log("Update() escape");}
				
				if(Application.loadedLevelName == "PrePostAd" || Application.loadedLevelName == "PreAd" || Application.loadedLevelName == "PreAdPostAd"){
					StartCoroutine(QuitWait());
				}
				else{
					if(printDebug){Debug.Log("Update() myloadLevel");}
					StartCoroutine (WaitMe());
				}
			}
		}
		
		IEnumerator WaitMe(){
			yield return new WaitForSeconds(0.5f); 
			myloadLevel();
		}
		
		void OnApplicationPause(bool isPaused){
			if(printDebug){Debug.Log("OnApplicationPause");}
		}
		
		IEnumerator QuitWait ()
		{
			if(printDebug){Debug.Log("QuitWait()");}
			// dieApp lets only the first call quit; the loop yields exactly one frame before
			// Application.Quit.
			if (!dieApp) {
				dieApp = true;
				for (int i=0; i<1; i++) {
					yield return null;
				}
				Application.Quit();
			}
		}
		
		void OnApplicationQuit(){
			if(printDebug){Debug.Log("OnApplicationQuit()");}
			// Killing the process makes sure nothing keeps running after quit; it also skips the engine's
			// own save of the preferences, so they are saved first.
			PlayerPrefs.Save();
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
		
		void myloadLevel(){
			// This block covers a non-scene game, or a scene game where both tool objects exist or
			// that started in the combined scene; every other case navigates by scene name in the
			// final else.
			if(!isScenesGame || 
				(
					(isScenesGame && GameObject.Find("ENTRY_PAGE_TOOL") && GameObject.Find("LEVEL_MANAGER_TOOL")) 
					|| sceneGameWithEntryManagerInSameScene == 1)
				){
				if(printDebug){Debug.Log("t0");}
				
				// When the entry page is showing, every object named Quit Menu or Quit Menu Test
				// is opened, including inactive ones, since Resources.FindObjectsOfTypeAll also
				// returns those. Each match needs a quitMenuTest component.
				if((GameObject.Find("ENTRY_PAGE_PORTRAIT") || GameObject.Find("ENTRY_PAGE_LANDSCAPE")) &&
					GameObject.Find("ENTRY_PAGE_TOOL") && (!GameObject.Find("LEVEL_MANAGER_TOOL") || GameObject.Find("LEVEL_MANAGER_TOOL"))){
					if(printDebug){Debug.Log("ENTRY_PAGE found");}
					foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[]){
						if("Quit Menu" == go.name || "Quit Menu Test" == go.name){
							PlayerPrefs.SetInt("FromEnrty", 1);
							go.SetActive(true);	
							go.GetComponent<quitMenuTest>().quitActive = true;
						}
					}
				}
				else if((GameObject.Find("LEVEL_MANAGER_PORTRAIT") || GameObject.Find("LEVEL_MANAGER_LANDSCAPE")) &&
					GameObject.Find("LEVEL_MANAGER_TOOL") && !GameObject.Find("ENTRY_PAGE_PORTRAIT") && !GameObject.Find("ENTRY_PAGE_LANDSCAPE")){
					
					if(printDebug){Debug.Log("LEVEL_MANAGER/TOOL found");}
					
					// One pass over all loaded objects, inactive ones included, does three things:
					// it activates the entry page variants named from activatePrefabInScene, notes
					// whether LEVEL_MANAGER exists, and counts inactive objects whose name
					// contains Group_PAGE.
					bool isPrefabActivatedInsteadOfLoadEntryscene = false;
					bool isLevel_ManagerFound = false;
					int TheGroupPagesNOTloadedYet = 0;
					
					foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[]){
						if(activatePrefabInScene+"_LANDSCAPE" == go.name || activatePrefabInScene+"_PORTRAIT" == go.name || activatePrefabInScene+"_TOOL" == go.name){
							go.SetActive(true);
							isPrefabActivatedInsteadOfLoadEntryscene = true;
						}
						if(go.name == "LEVEL_MANAGER"){
							isLevel_ManagerFound = true;
						}
						if(go.name.Contains( "Group_PAGE" ) && !go.activeSelf){
							TheGroupPagesNOTloadedYet++;
						}
					}
					
					if(isPrefabActivatedInsteadOfLoadEntryscene || TheGroupPagesNOTloadedYet > 0){
						//activate PAGES
						if(isLevel_ManagerFound && TheGroupPagesNOTloadedYet > 0 && LevelManager.instance.levelPage.activeSelf){
							if(printDebug){Debug.Log("LEVEL_MANAGER found -> activate Levels");}
							if (GameObject.Find("LEVEL_MANAGER_PORTRAIT") ){
								GameObject.Find("LEVEL_MANAGER_PORTRAIT").SetActive(true);
							}
							if (GameObject.Find("LEVEL_MANAGER_LANDSCAPE") ){
								GameObject.Find("LEVEL_MANAGER_LANDSCAPE").SetActive(true);
							}
							LevelManager.instance.currentPage = 1;
							LevelManager.instance.countPages = LevelManager.instance.groupPages.Count;
							LevelManager.instance.EnableGroupShowing(true);
							
							if (GameObject.Find("ENTRY_PAGE_PORTRAIT") ){
								GameObject.Find("ENTRY_PAGE_PORTRAIT").SetActive(false);
							}
							if (GameObject.Find("ENTRY_PAGE_LANDSCAPE") ){
								GameObject.Find("ENTRY_PAGE_LANDSCAPE").SetActive(false);
							}
						}
						else if(isLevel_ManagerFound && TheGroupPagesNOTloadedYet == 0){
							if(printDebug){Debug.Log("t0 - LEVEL_MANAGER found -> activate ????");}
							
							if (GameObject.Find("LEVEL_MANAGER_PORTRAIT") ){
								GameObject.Find("LEVEL_MANAGER_PORTRAIT").SetActive(false);
							}
							if (GameObject.Find("LEVEL_MANAGER_LANDSCAPE") ){
								GameObject.Find("LEVEL_MANAGER_LANDSCAPE").SetActive(false);
							}
						}
						//set back entry_page
						else{
							if(printDebug){Debug.Log("t1 - LEVEL_MANAGER found -> activate ???? entry????");}
							
							LevelManager.instance.EnableGroupShowing(true);
							
							if (GameObject.Find("LEVEL_MANAGER_PORTRAIT") ){
								GameObject.Find("LEVEL_MANAGER_PORTRAIT").SetActive(false);
							}
							if (GameObject.Find("LEVEL_MANAGER_LANDSCAPE") ){
								GameObject.Find("LEVEL_MANAGER_LANDSCAPE").SetActive(false);
							}
						}
					}
					else{
						// Nothing was activated and no group page is waiting, so the entry scene
						// is loaded instead.
						if(printDebug){Debug.Log("t1 - LEVEL_MANAGER found -> load entryPage");}
						Application.LoadLevelAsync(sceneName);
					}
				}
				else if(!GameObject.Find(activatePrefabInScene+"_LANDSCAPE") && 
					!GameObject.Find(activatePrefabInScene+"_PORTRAIT") &&
					!GameObject.Find("LEVEL_MANAGER_PORTRAIT") &&
					!GameObject.Find("LEVEL_MANAGER_LANDSCAPE") &&
					sceneGameWithEntryManagerInSameScene != 1){
						// With neither an entry page variant nor a level manager object active,
						// the current scene counts as a game and is left by loading a scene by
						// build index.
						if(printDebug){Debug.Log(" WE ARE IN GAME!");}
						if(sceneGameWithEntryManagerInSameScene == 1){
							Application.LoadLevel(1);
						}
						else{
							Application.LoadLevel(2);
						}
				}
				else if(GameObject.Find("LEVEL_MANAGER_PORTRAIT") || GameObject.Find("LEVEL_MANAGER_LANDSCAPE")){
					// When the level manager is showing but its level page is hidden, the quit
					// menu is opened as above, but only in a scene whose name contains Entry_Page.
					if(!LevelManager.instance.levelPage.activeSelf){
						if(printDebug){Debug.Log("if(!LevelManager.instance.levelPage.activeSelf) -> GOTO POSTAD");}
						if(Application.loadedLevelName.Contains("Entry_Page")){
							foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[]){
								if("Quit Menu" == go.name || "Quit Menu Test" == go.name){
									PlayerPrefs.SetInt("FromEnrty", 1);
									go.SetActive(true);	
									go.GetComponent<quitMenuTest>().quitActive = true;
								}
							}
						}
					}
				}
				else{
					// In the combined scene, HomeButtonPressedInGame is stored as 1 and build
					// index 1 loads; the return skips the page reset below.
					if(sceneGameWithEntryManagerInSameScene == 1){
						PlayerPrefs.SetInt("HomeButtonPressedInGame", 1);
						Application.LoadLevelAsync(1);
						return;
					}
					if(printDebug){Debug.Log("Position LEVELMANAGER AND SHOW 1. PAGE!");}
					//starting LevelManager after loading EntryPage, reactivating groupCollider
					LevelManager.instance.currentPage = 1;
					LevelManager.instance.countPages = LevelManager.instance.groupPages.Count;
					LevelManager.instance.EnableGroupShowing(true);
				}
			}
			else{
				if(printDebug){Debug.Log("t1");}
				// Scene-game path: Level_Manager goes back to Entry_Page, Entry_Page opens the
				// quit menu, and any non-ad scene goes to Level_Manager. The isLoadingLevel checks
				// keep a second load from starting while one is in progress.
				if(Application.loadedLevelName == "Level_Manager"){
					// in Level_Manager -> go Entry_Page
					if(printDebug){Debug.Log("Scenes Level_Manager -> Entry_Page");}
					if(!Application.isLoadingLevel)
						Application.LoadLevel("Entry_Page");
				}
				else if(Application.loadedLevelName == "Entry_Page"){
					// in Entry_Page -> activate Quit Menu
					if(printDebug){Debug.Log("Scenes Entry_Page -> Start QuitMenu");}
					foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[]){
						if("Quit Menu" == go.name){
							PlayerPrefs.SetInt("FromEnrty", 1);
							go.SetActive(true);
							go.GetComponent<quitMenuTest>().quitActive = true;
						}
					}
				}
				else if((Application.loadedLevelName != "Level_Manager" && 
					Application.loadedLevelName != "Entry_Page" && 
					Application.loadedLevelName != "PreAd" && 
					Application.loadedLevelName != "PrePostAd" && 
					Application.loadedLevelName != "PreAdPostAd")){
						// in Scenes -> start Level_Manager
						if(printDebug){Debug.Log("Scenes Game -> Start Level_Manager");}
						if(!Application.isLoadingLevel)
							Application.LoadLevel("Level_Manager");
				}
				else{
					// go Quit Menu
					if(printDebug){Debug.Log("All The Rest -> Start QuitMenu");}
					if(GameObject.Find("Quit Menu")){
						GameObject.Find("Quit Menu").gameObject.SetActive(true);
					}
				}
			}
		}
	}
}
