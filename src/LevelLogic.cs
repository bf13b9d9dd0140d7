using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one level: counts balls and score, runs the countdown, routes pointer input to the ball
/// and turns the result into win or lose.
/// </summary>
public class LevelLogic : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;
	public Canvas levelUICanvas;								//Canvas object
	private LevelUI levelUIScript;								//LevelUI script
	private GameObject ball;									//Ball object
	private Ball ballScript;									//Ball script
	private bool gameIsActive;									//Is game active
	//Score data
	private int curScore{get;set;}								//Scores player have
	private int curBalls{get;set;}								//Balls player have
	private int minBalls{get;set;}								//Minimal number of ball to get needed scores
	private int maxBalls{get;set;}								//Maximum number of balls to get needed scores
	private float curTime {get;set;}							//Time countdown
	//level conditions
	private Level level;										//Current Level
	//touch check
	private bool isBallPressed{get;set;}						//Is ball pressed event

	//Is game active
	public bool GameIsActive{
		get{
			return gameIsActive;
		}
		// Ball.isActive is static, so pausing here freezes every ball, not only the one this
		// script found.
		set{
			if(!value){
				Ball.isActive = false;
				gameIsActive = false;
			}
			if(value){
				Ball.isActive = true;
				gameIsActive = true;
			}
		}
	}

	//Start
	void Start () {
		ball = GameObject.FindGameObjectWithTag("ball");		//find ball object
		ballScript = ball.GetComponent<Ball>();					//initialize ball script
		levelUIScript = levelUICanvas.GetComponent<LevelUI>();	//initialize LevelUI 
		Ball.OnStateChange += OnBallStateChange;				//subscribe to ball events
		Admob.instance.interstitial.AdClosed += AdClosed;
		Init();													//initialize level
		ShowLevelNum ();

		// Analytics logs only after Init has looked up the level; Init indexes it without a null
		// check, so a missing level fails there first.
		if(level != null){
			googleAnalytics.LogScreen("Level #" + level.levelNum);
		}
	}

	//OnDisable
	void OnDisable(){
		//unsubscribe from ball changing events
		Ball.OnStateChange -= OnBallStateChange;
		Admob.instance.interstitial.AdClosed -= AdClosed;
	}

	//Update
	void Update(){
		if(GameIsActive){
			//Countdown timer
			curTime -= Time.deltaTime;
		}
		//Show time slider level
		if(curTime < 0){
			GameOver();
			levelUIScript.UpdateTimeSlider(0f);
		}else{
			levelUIScript.UpdateTimeSlider(CurTimePercent());
		}
		//Mouse down event
		if (Input.GetMouseButtonDown(0)){
			//pointer position
			Vector3 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D hitCollider = Physics2D.OverlapPoint(worldPosition);
			if(hitCollider != null) //if on touching zone
			{
				// A press counts only on these three tags; a press elsewhere leaves isBallPressed
				// false, so the release and hold branches below stay silent.
				if(hitCollider.tag == "TouchArea" || hitCollider.tag == "StartArea" || hitCollider.tag == "ball")
				{
					isBallPressed = true; //press event
					ballScript.BallDown(worldPosition);
				}
			}
		}
		//Mouse up event
		if (Input.GetMouseButtonUp(0) && isBallPressed){
			isBallPressed = false;			//unpress eveint
			ballScript.BallUp();
		}
		//Mouse hold event
		if (Input.GetMouseButton(0)){
			if(isBallPressed){
				// A 10-pixel strip at the bottom and right edges counts as off screen and releases
				// the hold.
				if(Input.mousePosition.y < 10 || Input.mousePosition.x > Screen.width - 10){
					//out of screen event
					ballScript.BallHold(false);
					OutOfScreen(true);
				}else{
					ballScript.BallHold(true);				//hold ball event
				}
			}
		}
	}

	//Initialize level
	private void Init(){
		// Resets time scale before ShowAd can stop it again; a paused restart would otherwise stay
		// frozen.
		Time.timeScale = 1f;
		ShowAd();
		GameIsActive = false;								//Stop game mechanic
		levelUIScript.CloseAll();							//Stop all UI, getting ready for level start
		//Reset fields
		curScore 					= 0;					
		curBalls					= 0;
		minBalls					= 0;
		maxBalls					= 0;		
		curTime						= 0f;			
		// The level is taken from saved player data by GameControl.curLevel, so stars and best
		// score written in Win go into the saved entry.
		level = GameControl.instance.playerData.levels[GameControl.instance.curLevel];	//get current level data
		//Set fields
		curBalls 					= level.ballsHave;		//number of balls player have on level													
		// Time starts at the first star's limit, which is the longest in the level table, e.g. 90
		// seconds on level 3.
		curTime						= level.starConditions[0].timeMin;
		Ball.aimTime 				= level.aimTime;		//seconds of flight the aim dots cover
		Ball.aimCount				= level.aimCount;
		UpdateBallsCount();									//update UI balls text
		minBalls					= level.starConditions[0].ballsNeed;	//minimal score
		maxBalls					= level.starConditions[2].ballsNeed;	//maximum score
		UpdateScore ();										//update UI score text
		GameIsActive				= true;					//Resume game mechnic event
		// Finds the ball by tag again rather than reusing ballScript, so the ball gets its new
		// position on Restart too.
		GameObject.FindGameObjectWithTag("ball").GetComponent<Ball>().NewPosition();
	}

	void ShowAd(){
		// Time is stopped only when an ad really shows; AdClosed restores it.
		if(Admob.instance.ShowInterstitial()){
			Time.timeScale = 0f;
		}
	}

	void AdClosed (object sender, System.EventArgs args) {
		Time.timeScale = 1f;
	}

	//Ball states events

	/*
	State:
		wait - wait for begining
		hold - holds in pointer
		start - push ball
		aim - move to target event
		scored - hit the target
		without_score - hit the ground without score
		fall - fall on the ground
	*/

	//Ball changing events
	public void OnBallStateChange(Ball.ballStates newState){
		switch (newState){
		case Ball.ballStates.fall://ball without score
			curBalls --;											//remove ball
			UpdateBallsCount();										//update UI ball text
			//Score check
			if(curBalls + curScore < level.starConditions[0].ballsNeed){
				GameOver();
			}else if(curBalls == 0){							//if balls not enough
				Win();												//win event
			}
			break;
		case Ball.ballStates.scored://ball with score
			curScore ++;										//increse score	
			UpdateScore();										//update UI text
			break;
		}
	}

	//UI events

	//Main menu onclick event
	public void MainMenu(){
		Application.LoadLevel("start");
	}

	//Final Info menu onclick event
	public void FinalScene(){
		Application.LoadLevel("final");
	}

	//Start level scene 
	public void StartLevel(int levelId){
		// An index past the list end is ignored and so is a locked level; nothing loads.
		if(levelId <= GameControl.instance.playerData.levels.Count - 1){
			Level l = GameControl.instance.playerData.levels[levelId];
			if(l.isOpened){//if level is opened
				GameControl.instance.curLevel = levelId;
				Application.LoadLevel(l.sceneName);
			}
		}
	}

	//Next level
	public void NextLevel(){
		//if exceed num of levels
		if(GameControl.instance.curLevel + 1 >= GameControl.instance.playerData.levels.Count){
			FinalScene();					//load final scene
		}else{
			GameControl.instance.curLevel++;//indrement level count
			StartLevel(GameControl.instance.curLevel);//start next scene
		}
	}

	//Restart level
	public void Restart(){
		Init();								//reinit level
		ShowLevelNum();
	}
	//Out of screen bounds
	public void OutOfScreen(bool active){
		levelUIScript.ShowOutOfScreen(active);
	}
	//Pause
	public void Pause(bool active){
		GameIsActive = !active;
		//Pause states
		if(active){
			Time.timeScale = 0f;
		}else{
			Time.timeScale = 1f;
		}
	}

	//Game is over event
	void GameOver(){
		GameIsActive = false;
		levelUIScript.ShowLose();
	}
	//Level win event
	void Win(){
		int stars = CurStars ();
		if(stars == 0){
			GameOver();
			return;
		}
		GameIsActive = false;
		levelUIScript.ShowWin(stars);
		level.isComleted = true;
		// Stars and best score only grow, so a weaker replay never lowers them.
		if(stars > level.stars){
			level.stars = stars;
		}
		if(curScore > level.bestScore){
			level.bestScore = curScore;
		}
		int nextLevelNum = GameControl.instance.curLevel + 1;
		if(nextLevelNum < GameControl.instance.playerData.levels.Count){
			GameControl.instance.playerData.levels[nextLevelNum].isOpened = true;
		}
		GameControl.instance.Save();

		// Logs the next level number, one above the number of the level just won.
		googleAnalytics.LogEvent("Achievement", "Level Completed", "Level #", nextLevelNum);
		googleAnalytics.LogEvent("Achievement", "Stars collected", "Stars", stars);
	}
	
	float CurTimePercent(){
		// Percent of the full countdown left, 0 to 100; e.g. 45 of 90 seconds gives 50.
		return curTime / level.starConditions[0].timeMin * 100f;
	}

	//calculate number of stars
	int CurStars(){
		int stars = 3;
		for (int i = 2; i >= 0; i--) {
			if(
				level.starConditions[i].ballsNeed <= curScore && 
				level.starConditions[0].timeMin - curTime <= level.starConditions[i].timeMin
			)
			{
				return stars;
			}else{
				stars--;
			}
		}
		return 0;
	}
	void ShowLevelNum(){
		levelUIScript.ShowLevel (GameControl.instance.curLevel + 1);
	}
	//Update Score UI
	void UpdateScore(){
		levelUIScript.UpdateScoreCount (curScore + " / " + minBalls);
	}
	//Update Ball UI
	void UpdateBallsCount(){
		levelUIScript.UpdateBallsCount (curBalls.ToString());
	}
}
