/*
 * Runs a timed round: it spawns a wave of victim copies around this object, counts the timer down
 * and ends the game when it reaches zero. Each ReportDeath call lowers the living count, and when
 * that count reaches zero OnGUI adds 30 seconds and spawns a wave five larger. AddScore scales
 * points by a combo multiplier that grows with each kill and drops back to 1 once multiplyTimer
 * runs out. At game over, OnGUI removes the killer's control and gun scripts and lets the player
 * edit a name that is saved to PlayerPrefs. Its button posts the score and loads the start scene.
 */
using UnityEngine;

public class SceneControlScript : MonoBehaviour 
{
	public GameObject victim;
	public Vector3 spawnpoint;
	public int numberOfVictims = 10, spawnArea = 10;
	private int waveSize;
	public float timer = 5.0f;
	public GUISkin startGUI;
	public string nextLevel;
	public HSController scoreControl;
	
	private int score;
	private int kills;
	private int bestScore;
	public int multiplier = 1;
	public float multiplyTimerTime = 2.0f; //how long before the multiplier is reset
	float multiplyTimer = 2.0f;
	
	private bool gameover;
	private bool gamewon;
	
	// Stop the killer from having control
	KillerControl killerController;
	GunScript gunScript;
	MusicalForm music;
	private string playerName = "What's my name?";
	
	void Start()
	{
		playerName = PlayerPrefs.GetString("playerName","What's my name?");
		// The best score is stored under the loaded level's index as its key, so level 2 reads the
		// key "2".
		bestScore = PlayerPrefs.GetInt(Application.loadedLevel.ToString());
		music = GetComponent<MusicalForm>();
		StartCoroutine( music.Intro() );
		waveSize = numberOfVictims;
		SpawnVictims();
	}
	
	void Update()
	{
		// The timer pauses while gamewon is set, until OnGUI starts the next wave.
		if(timer > 0 && !gamewon)
		{
			timer -= Time.deltaTime;
		}
		else if(timer <= 0) 
		{
			if(!gameover)
			{
				music.Outro();
			}
			gameover = true;	
		}
		
		if(multiplyTimer > 0){
			multiplyTimer -= Time.deltaTime;
		}else{
			multiplier =1;
		}
	}
	
	void OnGUI()
	{	
		GUI.skin = startGUI;
		if(gameover)
		{
			GUI.Label(new Rect(Screen.width/2-100, Screen.height/2-25,200,50), "Score: "+score);
			GameObject killer = GameObject.Find("Killer");
			if(killer)
			{
				killerController = killer.transform.GetComponentInChildren<KillerControl>();	
				gunScript = killer.transform.GetComponentInChildren<GunScript>(); 
				if(killerController)
				{
					Destroy(killerController);
				}
				if(gunScript)
				{
					Destroy(gunScript);	
				}
			}
			
			playerName = GUI.TextField (new Rect(Screen.width * 0.5f - 150, Screen.height * 0.5f + 150, 300, 50), playerName);
			if(playerName != "What's my name?")
			{
				PlayerPrefs.SetString("playerName", playerName);	
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.5f - 128, Screen.height * 0.5f - 150, 256, 300), "Game Over"))
			{
				GameObject optionsObject = GameObject.FindGameObjectWithTag("OptionsObject");
				Options option = optionsObject.GetComponent<Options>();
				option.ShowOptions(true);
				
				StartCoroutine(scoreControl.PostScores(playerName,score,kills));
				
				Application.LoadLevel("StartGUI");	
			}
		}
		
		//Your victims have been killed, reward player and raise the difficulty a bit
		if(gamewon)
		{
			gamewon = false;
			timer = timer+30;
			waveSize = waveSize+5;
			numberOfVictims = waveSize;
			print("number: "+numberOfVictims);
			SpawnVictims();
		}
	}
	
	public void SpawnVictims()
	{
		//Spawn the victims
		for(int i = 0; i < waveSize; i++)
		{
			Vector2 ranV = Random.insideUnitCircle * spawnArea;
			spawnpoint = new Vector3(transform.position.x+ranV.x,transform.position.y,transform.position.z+ranV.y);
			Instantiate(victim, spawnpoint, Quaternion.identity);
		}
	}
	
	public void AddScore(int s)
	{
		multiplyTimer = multiplyTimerTime;
		
		// The multiplier applies before it rises, so three quick kills worth 10 each score 10, 20
		// and 30.
		score += s*multiplier;
		multiplier++;
		kills++;
	}
	
	public int GetTimeLeft()
	{
		return (int)timer;	
	}
	
	public int GetScore()
	{
		return score;
	}
	
	public int GetKills()
	{
		return kills;
	}
	
	public float GetMultiplyTimer()
	{
		// Returns the part of the combo window that is left, as a percentage: with 2 s in total
		// and 0.5 s left it gives 25. It is clamped at 0 once the timer goes negative.
		float returnVal = ((100/multiplyTimerTime)*multiplyTimer);
		if(returnVal <0)
		{
			returnVal =0;	
		}
		return returnVal;
	}
	
	public int GetMultiplier()
	{
		return multiplier;
	}
	
	public void ReportDeath()
	{
		numberOfVictims--;
		
		if(numberOfVictims <= 0)
		{
			gamewon = true;
		}
	}
}
