using UnityEngine;
using UnityEngine.UI;

//For UI objects
public class LevelUI : MonoBehaviour {
	public GameObject levelLogic;							//LevelLogic script object
	public GameObject pausePanel;							//Pause panel object
	public GameObject losePanel;							//LOse panel object
	public GameObject winPanel;								//Win panel object
	public GameObject levelInfoPanel;						//Level title panel object
	public Text textBalls;									//Text ball object
	public Text textScore;									//Text score object
	public Slider timeSlider;								//Time slider object
	public Animator cursor;									//Cursor animator object
	public AudioClip sfxWin;								//SoundFX win effect
	public AudioClip sfxWinExcelent;						//SoundFX excelent result effect

	private LevelLogic levelLogicScript;					//LevelLogic script object

	// Use this for initialization
	void Start () {
		levelLogicScript = levelLogic.GetComponent<LevelLogic>();	//get LevelLogic script
	}

	void OnDisable(){
		Admob.instance.bannerView.Hide();
	}

	// Update is called once per frame
	void Update () {
	
	}
	//Use when disables some parts of game
	public void DisableBall(){

	}

	//Close all panels
	public void CloseAll(){
		pausePanel.SetActive(false);
		losePanel.SetActive(false);
		winPanel.SetActive(false);
		levelInfoPanel.SetActive(false);
	}

	//Show title level
	public void ShowLevel(int number){
		levelInfoPanel.SetActive(true);
		// The heading is the translated "LEVEL" key followed by the one-based level number.
		levelInfoPanel.GetComponentInChildren<UnityEngine.UI.Text>().text = GameControl.instance.trans.GetText("LEVEL") + " " + number;
	}

	//Hide or show paused panel
	public void Pause(){
		// Toggles pause from the panel state, and shows the banner only while paused.
		if(pausePanel.activeSelf){//hide
			OnOffObject(pausePanel, false);
			levelLogicScript.Pause(false);
			Admob.instance.bannerView.Hide();
		}else{
			OnOffObject(pausePanel, true);//show
			levelLogicScript.Pause(true);
			Admob.instance.bannerView.Show();
		}
	}

	//Reinint level
	public void Restart(){
		levelLogicScript.Restart ();
		Admob.instance.bannerView.Hide();
	}

	//Exit from level
	public void Exit(){
		levelLogicScript.MainMenu();
	}

	//Next level
	public void Next(){
		levelLogicScript.NextLevel ();
	}

	//Show lose panel
	public void ShowLose(){
		OnOffObject(losePanel, true);
		Admob.instance.bannerView.Show();
	}

	//Show win panel
	public void ShowWin(int stars){
		OnOffObject(winPanel, true);
		Admob.instance.bannerView.Show();
		if(stars == 3){//if full score
			audio.PlayOneShot(sfxWinExcelent);
		}else{
			audio.PlayOneShot(sfxWin);			//play win sound
		}
		//Turn on/off stars
		foreach(Transform tr in winPanel.transform){
			// Stars are found by the names "StarPanel" and "star1" to "star3"; any other child
			// name is left untouched.
			if(tr.gameObject.name == "StarPanel"){
				foreach(Transform tr2 in tr){
					for(int k = 0; k < 3; k++){
						if(tr2.gameObject.name == "star" + (k + 1)){
							// A star whose index is at or above the count is greyed, e.g. 2 stars
							// greys only star3.
							if(stars <= k){
								tr2.gameObject.GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f);
							}else{
								tr2.gameObject.GetComponent<Image>().color = Color.white;
							}
						}
					}
				}
			}
		}
	}

	//Play beem animaion when cursor is out of bounds
	public void ShowOutOfScreen(bool active){
		// Plays the trigger whatever active is.
		cursor.SetTrigger("OverEdge");
	}
	//Update text with balls count
	public void UpdateBallsCount(string text){
		textBalls.text = text;
	}
	//Update text with score
	public void UpdateScoreCount(string text){
		textScore.text = text;
	}
	//Update slider with time 
	public void UpdateTimeSlider(float number){
		timeSlider.value = number;
	}
	void OnOffObject(GameObject go, bool active){
		go.SetActive(active);
	}
}
