/*
 * Drives the office mini-game menu. Each game start hides the menu, shows that game's props, sets
 * the flip chart texture, plays its intro clip and records the game name under the "GameType"
 * preference. Update then reads that preference. While RoundHandler reports an active round with
 * sound, it plays a random ambient clip from the matching array whenever the ambient source falls
 * silent, and it stops that clip once the round ends. Replay restarts the stored game through
 * RoundHandler, and the scene-leaving methods load "WrakMaster", where WrackInputHandler.Start
 * reads the same preference to choose between picture input and the office.
 */
using UnityEngine;

public class PunchMyBossMenuControl : MonoBehaviour
{
	public OfficeCamAnimation CamControl;

	public GameObject MainMenu;

	public PageFlip FlipChartScript;

	public GameObject JackBoxWatering;
	public GameObject JackBoxBoxing;
	public GameObject JackboxThrowing;
	public GameObject JackboxEimer;
	public GameObject Mole;



    public MeshRenderer FlipChartRenderer;

	public Texture2D BoxingBackGround;
	public Texture2D WaterSprayBackGround;
	public Texture2D ThrowingBackGround;
	public Texture2D EimerBackGround;
	public Texture2D MoleBackGround;

	public GameObject FaceToTexture;
	public Texture2D inputTexture;


	public string url;

	public AudioSource IntroAudio;
	public AudioClip BoxingIntroSound;
	public AudioClip WateringIntroSound;
	public AudioClip ThrowingIntroSound;
	public AudioClip EimerIntroSound;
	public AudioClip MoleIntroSound;
	public AudioSource AmbientSound;
	public AudioClip[] BoxingAmbientSoundRandom;
	public AudioClip[] WateringAmbientSoundRandom;
	public AudioClip[] ThrowingAmbientSoundRandom;
	public AudioClip[] MoleAmbientSoundRandom;
	public AudioClip[] EimerAmbientSoundRandom;

	public BoxingRoundControl RoundHandler;

	/// <summary>
	/// Count of clips in the current game's ambient array, recounted by each game start; Update
	/// draws indices below it, so it must match the array that the stored game type selects.
	/// </summary>
	public int MaximalSound=0;
	public GameObject FlipChart;
	public GameObject MeltHolder;

	public GameObject OfficeScene;
	public GameObject PlaceMask;
	public GameObject Spots;
	public GameObject MainLigth;

	/// <summary>
	/// Set to 1 or 2 by each game start, since Random.Range with int arguments excludes 3; the int
	/// converts to float seconds.
	/// </summary>
	public float waittimeForNewAudiClip;
	/// <summary>
	/// Counts down only during an active round with sound and is never refilled in Update, so once
	/// it reaches zero every later silence gets a new clip at once.
	/// </summary>
	private float  currentWaittime;


	public  AudioSource OfficeAmbientSound;

	/// <summary>
	/// Puts the scene in menu state: office shown, every game prop, the flip chart and the melt
	/// holder hidden, main light on and spots off.
	/// </summary>
	void Start()
	{
		OfficeScene.SetActive(true);
		JackBoxWatering.SetActive(false);
		JackBoxBoxing.SetActive(false);
		JackboxThrowing.SetActive(false);
		JackboxEimer.SetActive(false);
		Mole.SetActive(false);

		FlipChart.SetActive(false);
		MeltHolder.SetActive(false);
		MainLigth.SetActive(true);
		Spots.SetActive(false);
	}

	/// <summary>
	/// Swaps the main light for the spots; in the shown code only the boxing start calls it, and
	/// only Start turns the main light back on.
	/// </summary>
	public void LightShow()
	{
		MainLigth.SetActive(false);
		Spots.SetActive(true);

	
	}



	/// <summary>
	/// Restarts whichever game the stored "GameType" names; the checks are separate ifs, but the
	/// string holds one value, so at most one branch runs, and "Melt" or any unknown value does
	/// nothing.
	/// </summary>
	public void Replay()
	{
		if(PlayerPrefs.GetString("GameType")=="Boxing")
		{
			RoundHandler.Replay();
			StartGameBoxing();
		}
		if(PlayerPrefs.GetString("GameType")=="Watering")
		{
			RoundHandler.Replay();
			StartGameWatering();
		}
		if(PlayerPrefs.GetString("GameType")=="Throwing")
		{
			RoundHandler.Replay();
			StartGameThrowing();
		}
		if(PlayerPrefs.GetString("GameType")=="Mole")
		{
			RoundHandler.Replay();
			StartGameMole();
		}
		if(PlayerPrefs.GetString("GameType")=="Eimer")
		{
			RoundHandler.Replay();
			StartGameEimer();
		}
	}


	void Update()
	{
		// Ambient clips play only while the round wants sound and is not finished; the delay
		// counts down first, so with a 2 second delay the first clip starts after 2 seconds of
		// such frames.
		if(RoundHandler.PlayRoundSound==true&&RoundHandler.RoundFinished==false)
		{
			currentWaittime-=Time.deltaTime;
			if(AmbientSound.audio.isPlaying==false&&currentWaittime<=0)
			{
				// Only the array for the stored game type is used; other values, such as "Melt",
				// leave the ambient source silent.
				if(PlayerPrefs.GetString("GameType")=="Boxing")
				{
					// Random.Range with int arguments excludes the upper bound, so indices run
					// from 0 to MaximalSound-1. With 4 clips indices 0 to 3 are all chosen. With
					// a single clip the range is (0,1) and index 0 is returned; with an empty
					// array the index throws.
					AmbientSound.audio.clip=BoxingAmbientSoundRandom[Random.Range(0,MaximalSound)];
					AmbientSound.audio.Play();
				}
				if(PlayerPrefs.GetString("GameType")=="Watering")
				{
					AmbientSound.audio.clip=WateringAmbientSoundRandom[Random.Range(0,MaximalSound)];
					AmbientSound.audio.Play();
				}

				if(PlayerPrefs.GetString("GameType")=="Throwing")
				{
					AmbientSound.audio.clip=ThrowingAmbientSoundRandom[Random.Range(0,MaximalSound)];
					AmbientSound.audio.Play();
				}
				if(PlayerPrefs.GetString("GameType")=="Mole")
				{
					AmbientSound.audio.clip=MoleAmbientSoundRandom[Random.Range(0,MaximalSound)];
					AmbientSound.audio.Play();
				}
				if(PlayerPrefs.GetString("GameType")=="Eimer")
				{
					AmbientSound.audio.clip=EimerAmbientSoundRandom[Random.Range(0,MaximalSound)];
					AmbientSound.audio.Play();
				}
			}
		}

		// Once the round is finished the ambient clip is cut off rather than left to run out.
		if(RoundHandler.RoundFinished==true)
		{
			if(AmbientSound.audio.isPlaying==true)
			{	
				AmbientSound.audio.Stop();
			}
		}
	}




	/// <summary>
	/// The loop counts the clips, which equals the array's Length, before Update can index into it.
	/// Stopping AmbientSound last drops any clip left from a previous game, so the new game's first
	/// pick waits for the 1 or 2 second delay.
	/// </summary>
	private void StartGameBoxing()
	{
		PlaceMask.SetActive(false);
		MaximalSound=0;
		foreach(AudioClip v in BoxingAmbientSoundRandom)
		{
			MaximalSound++;
		}
		IntroAudio.audio.clip=BoxingIntroSound;
		IntroAudio.audio.Play();
		FlipChartRenderer.materials[0].mainTexture=BoxingBackGround;
		JackBoxBoxing.SetActive(true);
		JackBoxWatering.SetActive(false);
		JackboxThrowing.SetActive(false);
		// Stored so Replay and Update take the boxing branches, and so the next scene sees a game
		// type other than "Nix".
		PlayerPrefs.SetString("GameType","Boxing");
		CamControl.SetTime();
		CamControl.ResetPosition=false;
		CamControl.DoMovment=true;
		LightShow();
		MainMenu.SetActive(false);
		FlipChart.SetActive(true);
		FlipChartScript.DoFlip=true;
		waittimeForNewAudiClip=Random.Range(1,3);
		currentWaittime=waittimeForNewAudiClip;
		AmbientSound.audio.Stop();
	}

	private void StartGameWatering()
	{
		PlaceMask.SetActive(false);
		MaximalSound=0;
		foreach(AudioClip v in WateringAmbientSoundRandom)
		{
			MaximalSound++;
		}
		IntroAudio.audio.clip=WateringIntroSound;
		IntroAudio.audio.Play();
		FlipChartRenderer.materials[0].mainTexture=WaterSprayBackGround;
		JackBoxWatering.SetActive(true);
		JackboxThrowing.SetActive(false);
		JackBoxBoxing.SetActive(false);
		PlayerPrefs.SetString("GameType","Watering");
		CamControl.SetTime();
		CamControl.ResetPosition=false;
		CamControl.DoMovment=true;
		MainMenu.SetActive(false);
		FlipChart.SetActive(true);
		FlipChartScript.DoFlip=true;
		waittimeForNewAudiClip=Random.Range(1,3);
		currentWaittime=waittimeForNewAudiClip;
		AmbientSound.audio.Stop();
	}
	private void StartGameThrowing()
	{
		PlaceMask.SetActive(false);
		MaximalSound=0;
		foreach(AudioClip v in ThrowingAmbientSoundRandom)
		{
			MaximalSound++;
		}
		IntroAudio.audio.clip=ThrowingIntroSound;
		IntroAudio.audio.Play();
		FlipChartRenderer.materials[0].mainTexture=ThrowingBackGround;
		JackboxThrowing.SetActive(true);
		JackBoxWatering.SetActive(false);
		JackBoxBoxing.SetActive(false);
		PlayerPrefs.SetString("GameType","Throwing");
		CamControl.SetTime();
		CamControl.ResetPosition=false;
		CamControl.DoMovment=true;
		MainMenu.SetActive(false);
		FlipChart.SetActive(true);
		FlipChartScript.DoFlip=true;
		waittimeForNewAudiClip=Random.Range(1,3);
		currentWaittime=waittimeForNewAudiClip;
		AmbientSound.audio.Stop();
	}
	/// <summary>
	/// Leaves the office entirely: it hides the office and the three jack boxes and shows the melt
	/// holder, and it sets no intro, clip count or delay; Update has no "Melt" branch, so no
	/// ambient clip is picked.
	/// </summary>
	private void StartGameMelt()
	{
		PlaceMask.SetActive(false);
		JackboxThrowing.SetActive(false);
		JackBoxWatering.SetActive(false);
		JackBoxBoxing.SetActive(false);
		PlayerPrefs.SetString("GameType","Melt");
		MainMenu.SetActive(false);
		MeltHolder.SetActive(true);
		OfficeScene.SetActive(false);
		AmbientSound.audio.Stop();
	}
	/// <summary>
	/// Same sequence as the other starts, but it also hides the Eimer box and the melt holder and
	/// then shows the Mole object after the flip chart.
	/// </summary>
	private void StartGameMole()
	{
		PlaceMask.SetActive(false);
		MaximalSound=0;
		foreach(AudioClip v in MoleAmbientSoundRandom)
		{
			MaximalSound++;
		}
		IntroAudio.audio.clip=MoleIntroSound;
		IntroAudio.audio.Play();
		FlipChartRenderer.materials[0].mainTexture=MoleBackGround;
		JackboxThrowing.SetActive(false);
		JackBoxWatering.SetActive(false);
		JackBoxBoxing.SetActive(false);
		JackboxEimer.SetActive(false);
		PlayerPrefs.SetString("GameType","Mole");
		CamControl.SetTime();
		CamControl.ResetPosition=false;
		CamControl.DoMovment=true;
		MainMenu.SetActive(false);
		FlipChart.SetActive(true);
		FlipChartScript.DoFlip=true;
		MeltHolder.SetActive(false);
		Mole.SetActive(true);
		waittimeForNewAudiClip=Random.Range(1,3);
		currentWaittime=waittimeForNewAudiClip;
		AmbientSound.audio.Stop();
	}


	/// <summary>
	/// JackboxEimer is turned off with the other boxes and switched on again after the flip chart,
	/// so it ends up active while Mole and the melt holder end up hidden.
	/// </summary>
	private void StartGameEimer()
	{
		PlaceMask.SetActive(false);
		MaximalSound=0;
		foreach(AudioClip v in EimerAmbientSoundRandom)
		{
			MaximalSound++;
		}
		IntroAudio.audio.clip=EimerIntroSound;
		IntroAudio.audio.Play();
		FlipChartRenderer.materials[0].mainTexture=EimerBackGround;
		JackboxThrowing.SetActive(false);
		JackBoxWatering.SetActive(false);
		JackBoxBoxing.SetActive(false);
		JackboxEimer.SetActive(false);
		MeltHolder.SetActive(false);
		Mole.SetActive(false);
		PlayerPrefs.SetString("GameType","Eimer");
		CamControl.SetTime();
		CamControl.ResetPosition=false;
		CamControl.DoMovment=true;
		MainMenu.SetActive(false);
		FlipChart.SetActive(true);
		FlipChartScript.DoFlip=true;
		JackboxEimer.SetActive(true);
		waittimeForNewAudiClip=Random.Range(1,3);
		currentWaittime=waittimeForNewAudiClip;
		AmbientSound.audio.Stop();
	}

	public void SelectionScene()
	{

		// On Android the scene change waits for QualatraVideoAdFinished. If no "QualatraVideoAds"
		// object exists, nothing happens at all.
		if(Application.platform ==RuntimePlatform.Android )
		{
			if(GameObject.Find("QualatraVideoAds"))
			{
				GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAdTimed",gameObject);
			}
			
		}
		else
		{
			PlayerPrefs.SetString("GameType","Nix");
			// The same reset and load that the Android path reaches through
			// QualatraVideoAdFinished.
			Application.LoadLevelAsync("WrakMaster");
		
		}

	}

	/// <summary>
	/// Resets the type to "Nix" before loading, so WrackInputHandler.Start in the loaded scene
	/// takes the picture input branch; the bool is not read.
	/// </summary>
	public void QualatraVideoAdFinished(bool videoPlayStatus)
	{
		PlayerPrefs.SetString("GameType","Nix");
		Application.LoadLevelAsync("WrakMaster");
	}

	/// <summary>
	/// Leaves "GameType" as stored, so the loaded scene's WrackInputHandler.Start shows the office
	/// unless the value is "Nix".
	/// </summary>
	public void MainScene()
	{
		Application.LoadLevelAsync("WrakMaster");
	}
}
