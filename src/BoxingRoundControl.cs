/*
 * Runs one timed round of a mini-game whose kind comes from the PlayerPrefs key "GameType".
 * ActivateRound arms a countdown, and Update ticks it down while showing Ready, 3, 2, 1 and Go.
 * When the countdown passes -1, Update turns on the objects for that game, optionally records or
 * loads a hand replay, and starts the round timer. While the round runs, each frame shows only the
 * matching button set. When time runs out, it shows the score screen and stores a new high score
 * per game type in PlayerPrefs. Replay resets everything for another round.
 */
using UnityEngine;

public class BoxingRoundControl : MonoBehaviour {
	public GameObject CountdownLabel;
	public UILabel CountDownLabelText;
	public GameObject RoundLabelTime;
	public UILabel RoundLabelTextTime;
	public float RoundTime;
	/// <summary>
	/// Seconds left in the round, counted down each running frame from RoundTime; only Start and
	/// Replay restore it.
	/// </summary>
	private float currentRoundTime;
	public bool RoundIsRunning = false;
	public bool RoundFinished = false;
	public bool PlayRoundSound = false;
	
	public GameObject BoxingButtons;
	public GameObject WaterButtons;
	public GameObject DuckButtons;
	public GameObject EimerButtons;
	public GameObject MoleDisplay;
	public bool MultTarget = false;
	
	public Jack_Position_Randomizer  Randomizer;
	public ScoreHandler ScoreControl;
	
	public GameObject Boxer;
	public GameObject WaterSpray;
	public GameObject Throwing;
	public GameObject Eimer;
	public GameObject Mole;
	
	/// <summary>
	/// Re-read from PlayerPrefs every frame in Update. The values tested are "Boxing", "Watering",
	/// "Throwing", "Eimer", "Mole" and "Nix"; any other value starts no game objects.
	/// </summary>
	public string GameType;
	
	public AudioClip StartGongRound;
	public AudioSource Gong;
	
	public bool RoundHasStarted = false;
	
	public Animation[] SpotAnimations;
	public GameObject ScoreScreen;
	public GameObject[] ThingsToHide; 
	
	public GameObject Spots;
	public GameObject NormalLight;
	
	public UILabel EndScore;
	public UILabel HighScore;
	public BasePlayer BasePlayerScript;
		public BasePauseState BasePauseScript;
	public GameObject playGameStateGO;
	public UILabel Score;
	
	/// <summary>
	/// Best scores per game type, read from PlayerPrefs in Start and Replay (GetInt gives 0 for a
	/// missing key). They are not updated when a new record is saved, so they stay the bar read at
	/// the last reset.
	/// </summary>
	public int HighScoreValueTrow;
	public int HighScoreValueBoxing;
	public int HighScoreValueWater;
	public int HighScoreValueEimer;
	public int HighScoreValueMole;
	
	public bool CountDown = false;
	public float StartingCountDown;
	/// <summary>
	/// Starts at StartingCountDown and only falls while CountDown is set. After the round starts it
	/// stays at or below -1, so none of the label bands in Update match again.
	/// </summary>
	public float currentCountDown;
	
	/// <summary>
	/// Copy of the ScoreHandler score taken at round end; it keeps its old value for game types
	/// that do not copy it.
	/// </summary>
	private int Scoreing;
	public GameObject ScoreObj;
	public bool RecordHand;
	public string DuckReplayName;
	public string WaterReplayName;
	/// <summary>
	/// Set once a replay has been tried for this component; Start and Replay never clear it.
	/// </summary>
	private bool HasLoaded; 
	
	public WhackAMoleGameScript MoleControl;
	public MoleBoard MoleBoardHandler;
	
	// Use this for initialization
	void Start () {
		ScoreObj.SetActive(false);
		RoundHasStarted = false;
		RoundFinished = false;
		RoundIsRunning = false;
		Boxer.SetActive(false);
		WaterSpray.SetActive(false);
		CountDown = false;
		currentCountDown = StartingCountDown;
		CountdownLabel.SetActive(false);
		RoundLabelTime.SetActive(false);
		// The round timer restarts from the inspector value, and the gameplay and score UI start
		// hidden until a round begins.
		currentRoundTime = RoundTime;
		BoxingButtons.SetActive(false);
		EimerButtons.SetActive(false);
		WaterButtons.SetActive(false);
		Throwing.SetActive(false);
		ScoreScreen.SetActive(false);
		
		HighScoreValueTrow = PlayerPrefs.GetInt("HSTrow");
		HighScoreValueBoxing = PlayerPrefs.GetInt("HSBox");
		HighScoreValueWater = PlayerPrefs.GetInt("HSWater");
		HighScoreValueEimer = PlayerPrefs.GetInt("HSEimer");
		HighScoreValueMole = PlayerPrefs.GetInt("HSMole");
		
	}
	
	/// <summary>
	/// Same reset as Start so a new round can run without reloading the scene, the score starting
	/// over; the high scores are re-read so a record saved last round becomes the new bar.
	/// </summary>
	public void Replay()
	{	
		ScoreControl.Score = 0;
		ScoreObj.SetActive(false);
		RoundHasStarted = false;
		RoundFinished = false;
		RoundIsRunning = false;
		Boxer.SetActive(false);
		WaterSpray.SetActive(false);
		CountDown = false;
		currentCountDown = StartingCountDown;
		CountdownLabel.SetActive(false);
		RoundLabelTime.SetActive(false);
		currentRoundTime = RoundTime;
		BoxingButtons.SetActive(false);
		EimerButtons.SetActive(false);
		WaterButtons.SetActive(false);
		Throwing.SetActive(false);
		ScoreScreen.SetActive(false);
		
		HighScoreValueTrow = PlayerPrefs.GetInt("HSTrow");
		HighScoreValueBoxing = PlayerPrefs.GetInt("HSBox");
		HighScoreValueWater = PlayerPrefs.GetInt("HSWater");
		HighScoreValueEimer = PlayerPrefs.GetInt("HSEimer");
		HighScoreValueMole = PlayerPrefs.GetInt("HSMole");
	}
	
	// Update is called once per frame
	void Update () {
		// Only an armed countdown advances. The label checks below still run each frame against
		// whatever value currentCountDown holds.
		if(CountDown)
		{
			CountdownLabel.SetActive(true);
			currentCountDown -= Time.deltaTime;
		}
		
		// Each band lasts one second of countdown. With StartingCountDown 5, "Ready" shows from 1
		// s to 2 s after ActivateRound, "3" from 2 s to 3 s, "Go" from 5 s to 6 s, and the round
		// starts at 6 s.
		if(currentCountDown <= 4.0f && currentCountDown > 3.0f)
		{
			CountDownLabelText.text = "Ready";
			PlayRoundSound = true;	
		}
		if(currentCountDown <= 3.0f && currentCountDown > 2.0f)
		{
			CountDownLabelText.text = "3";
			
		}
		if(currentCountDown <= 2.0f && currentCountDown > 1.0f)
		{
			CountDownLabelText.text = "2";	
		}
		if(currentCountDown <= 1.0f && currentCountDown > 0.0f)
		{
			CountDownLabelText.text = "1";	
		}
		if(currentCountDown <= 0.0f && currentCountDown > -1.0f)
		{
			CountDownLabelText.text = "Go";
		}
		
		// The round starts once, when the running countdown passes -1; CountDown is cleared here
		// and currentCountDown stays where it is until Replay or Start resets it.
		if(currentCountDown <= -1.0f && CountDown)
		{
			CountDownLabelText.text = string.Empty;
			
			// Stops the spotlight animations and swaps the spot rig for normal lighting before
			// gameplay objects appear.
			foreach(Animation SPAn in SpotAnimations)
			{
				SPAn.Stop();
			}
			Spots.SetActive(false);
			NormalLight.SetActive(true);
			// GameType here still holds the value read at the end of the previous frame, or the
			// inspector value on the very first frame.
			if(GameType == "Boxing")
			{
				Boxer.SetActive(true);
			}
			if(GameType == "Watering")
			{
				WaterSpray.SetActive(true);
				
				if(RecordHand)
				{
					ReplayManager.record();
				}
				else if(HasLoaded == false && PlayerPrefs.GetString("WaterReplayStatus") == string.Empty)
				{
					// Loads the bundled replay only when not recording, not yet tried, and the
					// PlayerPrefs flag is empty. The flag is then written, so across sessions the
					// load is attempted once unless the key is cleared. The ".bytes" suffix is
					// removed because Resources.Load takes asset names without an extension.
					if(Resources.Load(WaterReplayName.Replace(".bytes", string.Empty)) != null)
					{
						ReplayManager.loadFromFile(WaterReplayName);	
					}	
					HasLoaded = true;
					PlayerPrefs.SetString("WaterReplayStatus", "hasPlayedWater");
				}
			}
			if(GameType == "Throwing")
			{
				Throwing.SetActive(true);
				if(RecordHand)
				{
					ReplayManager.record();
				}
				else if(HasLoaded == false && PlayerPrefs.GetString("DuckReplayStatus") == string.Empty)
				{
					if(Resources.Load(DuckReplayName.Replace(".bytes", string.Empty)) != null)
					{
						ReplayManager.loadFromFile(DuckReplayName);	
					}
					HasLoaded = true;
					PlayerPrefs.SetString("DuckReplayStatus", "hasPlayedDuck");
				}
				
			}
			if(GameType == "Mole")
			{
				MoleDisplay.SetActive(true);
				// The Mole game is unpaused, the menu state is switched to the play-state object,
				// and the board's game-over flag is cleared before the game manager starts.
				BasePauseScript.unapuseGame();
                MenuStateManager.enterStateUsingGameObject( playGameStateGO );
                MoleBoardHandler.m_gameOver = false;
                BaseGameManager.startGame();
			}
			if(GameType == "Eimer")
			{
				Eimer.SetActive(true);
			}
			// Clearing CountDown makes this block run only once per activation, even though
			// currentCountDown stays below -1.
			CountDown = false;
			RoundHasStarted = true;
			RoundIsRunning = true;
		}
		GameType = PlayerPrefs.GetString("GameType");
		if(RoundIsRunning && RoundHasStarted)
		{
			ScoreObj.SetActive(true);
			RoundLabelTime.SetActive(true);
			CountdownLabel.SetActive(false);
			// The label shows the whole seconds left, truncated before this frame's decrement:
			// 29.7 s shows "29 sec.".
			RoundLabelTextTime.text = ((int)currentRoundTime).ToString() + " sec.";
			currentRoundTime -= Time.deltaTime;
			
			if(GameType == "Boxing")
			{
				DuckButtons.SetActive(false);
				EimerButtons.SetActive(false);
				WaterButtons.SetActive(false);
				MoleDisplay.SetActive(false);
				BoxingButtons.SetActive(true);	
			}
			else if(GameType == "Watering")
			{
				MoleDisplay.SetActive(false);
				DuckButtons.SetActive(false);
				EimerButtons.SetActive(false);
				BoxingButtons.SetActive(false);
				WaterButtons.SetActive(true);
			}
			else if(GameType == "Eimer")
			{
				DuckButtons.SetActive(false);
				BoxingButtons.SetActive(false);
				WaterButtons.SetActive(false);
				MoleDisplay.SetActive(false);
				EimerButtons.SetActive(true);
			}
			else if(GameType == "Mole")
			{
				BoxingButtons.SetActive(false);
				WaterButtons.SetActive(false);
				EimerButtons.SetActive(false);
				DuckButtons.SetActive(false);
				MoleDisplay.SetActive(true);
				// In Mole mode, myStart is called on every running frame, not just once.
				MoleControl.myStart();
			}
			else if(GameType == "Nix")
			{
				BoxingButtons.SetActive(false);
				WaterButtons.SetActive(false);
				EimerButtons.SetActive(false);
				DuckButtons.SetActive(false);
				MoleDisplay.SetActive(false);
			}
			
			// The finished state takes effect in the same frame, through the RoundFinished block
			// below.
			if(currentRoundTime <= 0.0f)
			{
				RoundFinished = true;
				PlayRoundSound = false;
			}	
		}
		if(RoundFinished)
		{
			// This block runs every frame while RoundFinished stays set, which lasts until Replay
			// or Start clears it. The handler and label are looked up by tag each time.
			RoundIsRunning = false;
			for(int i = 0; i < ThingsToHide.Length; i++)
			{
				ThingsToHide[i].SetActive(false);
			}
			
			ScoreControl = GameObject.FindGameObjectWithTag("ScoreHandler").GetComponent<ScoreHandler>();
			Score = GameObject.FindGameObjectWithTag("ScoreUILabel").GetComponent<UILabel>();
			ScoreObj.SetActive(false);
			int best = 0;
			if(GameType == "Boxing")
			{
				Scoreing = ScoreControl.Score;
				// A score above the stored bar is written each frame it applies. With a score of
				// 12 and a stored best of 9, "HSBox" becomes 12 and the label below shows 12.
				if(Scoreing > HighScoreValueBoxing) PlayerPrefs.SetInt("HSBox", Scoreing);
				best = HighScoreValueBoxing;
			}
			if(GameType == "Throwing")
			{
				Scoreing = ScoreControl.Score; 
				if(Scoreing > HighScoreValueTrow) PlayerPrefs.SetInt("HSTrow", Scoreing);
				best = HighScoreValueTrow;
			}
			if(GameType == "Watering")
			{
				Scoreing = ScoreControl.Score;
				if(Scoreing > HighScoreValueWater) PlayerPrefs.SetInt("HSWater", Scoreing);
				best = HighScoreValueWater;
			}
			if(GameType == "Mole")
			{
				MoleBoardHandler.m_gameOver = true;
				Scoreing = ScoreControl.Score;
				if(Scoreing > HighScoreValueMole) PlayerPrefs.SetInt("HSMole", Scoreing);
				best = HighScoreValueMole;
			}
			if(GameType == "Eimer")
			{
				Scoreing = ScoreControl.Score;
				if(Scoreing > HighScoreValueEimer) PlayerPrefs.SetInt("HSEimer", Scoreing);
				best = HighScoreValueEimer;
			}
			EndScore.text = Score.text;
			ScoreScreen.SetActive(true);
			BoxingButtons.SetActive(false);
			EimerButtons.SetActive(false);
			RoundLabelTime.SetActive(false);
			// This label shows the best saved for the game type, this round included.
			HighScore.text = Mathf.Max(Scoreing, best).ToString();
		}
	}
	public void ActivateRound()
	{
		// Arms the countdown only before a round has started. After a finished round,
		// RoundHasStarted stays true, so Replay must run first.
		if(!RoundHasStarted && !RoundIsRunning)	
		{ 	
			CountDown = true;
		}
	}
	public void Deactivate()
	{
		
	}
}
