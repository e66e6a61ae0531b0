/*
 * Drives one play scene through its menu, play and game-over states. Awake decides whether the
 * scene opens as a menu or goes straight into play. Start looks up the UI objects by name and
 * hides or disables them. Update then reapplies the menu layout each frame while the start button
 * is interactable; otherwise it refreshes the score. In both cases it sizes the health bar from
 * the spider's timeLapse. ReloadGame, ShowButtons and the button handlers move between states, and
 * PlayerPrefs carries the menu flag, tutorial flag and high score across scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using IFacebook;

public class GameManager : MonoBehaviour {

	private SpiderBossController spider;
	private GameObject camera;

	private GameObject gameSceneUI;

	private bool gameFinished;
	private GameObject gameStartUI;
	private GameObject gameRestartUI;
	private GameObject tutorialUI;

	private CanvasRenderer healthBar;
	private RectTransform healthBarTransform;
	private Color healthBarColor;

	private CanvasRenderer studioLogo;
	private Color gameStudioPageColor;

	private GameObject gameTitle;
	private Text scoreText;
	private Text timeText;
	private Text countDownText;
	private Text gameOverScoreText;
	private Text gameOverHighestScoreText;

	private Text bonusPointsTag;

	private Text tutorial;

	private Button startButton;
	private Button restartButton;
	private Button statsButton;
	private Button rateButton;
	private Button tutorialButton;

	private GameObject facebookShareButton;
	private GameObject twitterShareButton;
	private GameObject googlePlusShareButton;

	public bool CloseRocks {
		get {
			return backgroundRockAnimation;
		}
	}

	public bool Reload {
		get {
			return gameFinished;
		}
		set {
			gameFinished = value;
		}
	}

	private bool showStartButton;
	private bool backgroundRockAnimation;
	private GameObject backgroundRockUp;
	private GameObject backgroundRockDown;

	private GameObject statsUI;
	// Use this for initialization

	void Awake () {
		tutorialUI = GameObject.Find ("UI_Tutorial");
		tutorialUI.SetActive (false);
		// Time.time counts from app launch, not scene load, so it is under 0.1 only in the first
		// scene shown; a reload after ReloadGame writes 0 takes the play path.
		if(Time.time < 0.1 || PlayerPrefs.GetInt("showStartButton") != 0){
			showStartButton = true;
		}
	}

	void Start () {

		tutorial = GameObject.Find ("BeginingTutorial").GetComponent<Text> ();
		// The hint panel starts hidden and is only shown in play, not behind the menu, and only
		// once ever, because "showTutorial" is written right after.
		tutorial.transform.parent.gameObject.SetActive (false);
		if (!showStartButton) {
			tutorial.transform.parent.gameObject.SetActive(true);
			if (!PlayerPrefs.HasKey ("showTutorial")) {
				tutorial.text = "Tap To Shoot, Tilt To Dodge";
				StartCoroutine (TextDisappear (tutorial.text, true,tutorial));
				PlayerPrefs.SetInt("showTutorial", 1);
			} else {
				tutorial.transform.parent.gameObject.SetActive(false);
			}
		}

		spider = GameObject.FindGameObjectWithTag ("Player").GetComponent<SpiderBossController>();
		camera = Camera.main.gameObject;
		gameSceneUI = GameObject.Find ("UI_GameScene");

		gameStartUI = GameObject.Find ("GameStartUI");
		gameRestartUI = GameObject.Find ("GameRestartUI");

		//set the beginning game state
		gameTitle = GameObject.Find ("Title");
		gameTitle.SetActive (false);

		healthBar = GameObject.Find ("HealthBar").GetComponent<CanvasRenderer> ();
		healthBarColor = healthBar.GetColor ();
		// Alpha 0 keeps the bar invisible until Update gives it an opacity during play.
		healthBarColor.a = 0f;
		healthBar.SetColor (healthBarColor);

		healthBarTransform = GameObject.Find ("HealthBar").GetComponent<RectTransform>();
		scoreText = GameObject.Find ("Score").GetComponent<Text> ();
		timeText = GameObject.Find ("Timer").GetComponent<Text> ();

		countDownText = GameObject.Find ("CountDown").GetComponent<Text> ();
		countDownText.text = "3";
		// Ticks every 0.6 s through 3, 2 and 1; the step that writes 0 restarts with 0 and clears
		// the text before yielding, so '0' is never seen and the count ends after about 1.8 s.
		StartCoroutine (NumberCountDown (3));

		startButton = GameObject.Find ("StartButton").GetComponent<Button>();
		// These stay off in play; Update turns them on only in menu mode, and ShowButtons turns on
		// stats, rate and tutorial at game over.
		startButton.interactable = false;

		statsButton = GameObject.Find ("StatsButton").GetComponent<Button>();
		statsButton.interactable = false;

		rateButton = GameObject.Find ("RateButton").GetComponent<Button>();
		rateButton.interactable = false;

		tutorialButton = GameObject.Find ("tutorialButton").GetComponent<Button>();
		tutorialButton.interactable = false;

		facebookShareButton = GameObject.Find ("FacebookShare");
		facebookShareButton.SetActive (false);

		twitterShareButton = GameObject.Find ("TwitterShare");
		twitterShareButton.SetActive (false);

		googlePlusShareButton = GameObject.Find ("GooglePlusShare");
		googlePlusShareButton.SetActive (false);

		gameOverScoreText = GameObject.Find ("GameOverScoreText").GetComponent<Text> ();
		gameOverHighestScoreText = GameObject.Find ("HighestScoreText").GetComponent<Text> ();

		backgroundRockUp = GameObject.Find("BackgroundRockUp");
		backgroundRockDown = GameObject.Find("BackgroundRockDown");

		gameRestartUI.SetActive (false);
		bonusPointsTag = GameObject.Find ("BonusPointsTag").GetComponent<Text> ();
		bonusPointsTag.text = string.Empty;

		bonusPointsTag.gameObject.SetActive (false);

		statsUI = GameObject.Find ("UI_Stats");
		if (statsUI != null) {
			statsUI.SetActive (false);
		} else {
			Debug.Log ("can't find UI_Stats");
		}

		if (showStartButton) {
			spider.enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.B)) {
			string postURL = "https://www.facebook.com/sharer/sharer.php?u=" + WWW.EscapeURL("https://play.google.com/store/apps/details?id=com.CALVEDOR.INSATIABLE_SPIDER&hl=en");
			Application.OpenURL(postURL);

		}

		// Reasserted every frame, and showStartButton is set only in Awake, so a menu scene keeps
		// the menu layout until the next scene load.
		if(showStartButton){
			startButton.interactable = true;
		}

		if (startButton.interactable) {
			countDownText.enabled = false;
			// Clearing isAttacking also stops PreyGenerator, which spawns only while it is true.
			spider.isAttacking = false;

			statsButton.interactable = true;
			rateButton.interactable = true;

			tutorialButton.interactable = true;

			facebookShareButton.SetActive(true);
			twitterShareButton.SetActive(true);
			googlePlusShareButton.SetActive(true);
			gameTitle.SetActive (true);
			scoreText.text = string.Empty;
			timeText.text = string.Empty;
		} else {
			// In play the label shows Score alone; the bonus is added only in the game-over text.
			UpdateScore ();
		}

		if (backgroundRockAnimation) {
			// A Lerp factor of deltaTime * 2.5 eases both rocks toward the world origin: at 60 fps
			// each frame closes about 4% of the remaining gap, so they slow as they arrive.
			backgroundRockUp.transform.position = Vector3.Lerp(backgroundRockUp.transform.position, Vector3.zero, Time.deltaTime * 2.5f);
			backgroundRockDown.transform.position = Vector3.Lerp(backgroundRockDown.transform.position, Vector3.zero, Time.deltaTime * 2.5f);
		}

		if (healthBar != null) {
			if (!spider.IsKilled && PlayerPrefs.GetInt("showStartButton") == 0) {
				Debug.Log ("showbuttonnumber is" + PlayerPrefs.GetInt("showStartButton"));
				// Opacity and width follow timeLapse: at 5, alpha is 0.5 + 0.3 = 0.8 and width
				// 1600 * 5 / 10 = 800, and at 10 the bar reaches 1600; the 0.3 keeps a short bar
				// visible.
				healthBarColor.a = (spider.timeLapse / 10.0f) + 0.3F;

				healthBar.SetColor (healthBarColor);
				healthBarTransform.sizeDelta = new Vector2 (1600 * spider.timeLapse / 10.0F, 80);
			} else {
				// In menu mode or once the spider is killed the bar is fully transparent, though
				// its width still tracks timeLapse.
				healthBarColor.a = 0;
				healthBar.SetColor (healthBarColor);
				healthBarTransform.sizeDelta = new Vector2 (1600 * spider.timeLapse / 10.0F, 80);
			}
		} else {
			Debug.Log ("Can't find healthbar");
		}

		if(Input.GetKeyDown(KeyCode.B)){
			
			ReloadGame();
		}
	}



	public void ReloadGame(){
		
		// Writing 0 first makes Awake in the reloaded scene skip the menu, since Time.time is
		// already past 0.1.
		PlayerPrefs.SetInt ("showStartButton", 0);
		Application.LoadLevel (Application.loadedLevel);
	}


	public void ShowButtons(){
		// Read by other code through Reload.
		gameFinished = true;
		gameRestartUI.SetActive (true);
		gameStartUI.SetActive (false);
		statsButton.interactable = true;
		rateButton.interactable = true;
		tutorialButton.interactable = true;
		gameOverScoreText.text = (spider.Score + spider.Bonus) + string.Empty;
		// Read at call time, so this run is reflected only if PlayerStatsGameScene.UpdateHighScore
		// already ran for it.
		gameOverHighestScoreText.text = PlayerPrefs.GetInt ("highScore") + string.Empty;
		backgroundRockAnimation = true;
	}

	public void BackToMainMenu(){
		StartCoroutine (LoadScene ("StartMenu", 0.2f));
	}

	public void RateButton(){
		// Android opens the store listing; any other platform opens an itch.io page.
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.CALVEDOR.INSATIABLE_SPIDER&hl=en");
		} else {
			Application.OpenURL ("http://calvedor.itch.io/");
		}

	}

	public void LoadStats() {
		if (statsUI != null) {
			backgroundRockAnimation = true;
			statsUI.SetActive (true);

			GameObject statsManager = GameObject.Find ("StatsManager");
			// The stats object is looked up by name on each call and told to refresh its panel
			// before it becomes visible.
			statsManager.GetComponent<PlayerStatsMain> ().UpdateStatsPanel ();
		} else {
			Debug.Log ("can't find UI_Stats");
		}

		if (gameSceneUI != null) {
			gameSceneUI.SetActive(false);
		} else {
			Debug.Log ("can't find UI_GameScene");
		}

	}

	public void LoadTutorial(){
		if (tutorialUI != null) {
			backgroundRockAnimation = true;
			tutorialUI.SetActive (true);
		} else {
			Debug.Log ("can't find tutorialUI");
		}

		if (gameSceneUI != null) {
			gameSceneUI.SetActive(false);
		} else {
			Debug.Log ("can't find UI_GameScene");
		}
	}


	private void UpdateScore(){
		scoreText.text = "Score: " + spider.Score;
	}

	private IEnumerator LoadScene(string sceneName, float time){
		yield return new WaitForSeconds (time);
		Application.LoadLevel (sceneName);
	}

	/// <summary>
	/// Erases the hint one character at a time, starting a fresh coroutine for each shorter string:
	/// the first step waits 5 s and each later one 0.02 s. The 27-character hint stays 5 s,
	/// vanishes in about 0.54 s, and then its parent panel is hidden.
	/// </summary>
	private IEnumerator TextDisappear(string text, bool firstLetter, Text disappearingText){
			
		if (text.Length > 0) {
			if (firstLetter) {
				yield return new WaitForSeconds (5f);
			} else {
				yield return new WaitForSeconds (0.02f);
			}
			string newText = text.Substring (0, text.Length - 1);
			disappearingText.text = newText;
			StartCoroutine (TextDisappear (newText, false, disappearingText));
		} else {
			disappearingText.gameObject.transform.parent.gameObject.SetActive (false);
			disappearingText.text = string.Empty;
		}
	}

	private IEnumerator NumberCountDown(int num){
		if (num > 0) {
			yield return new WaitForSeconds (0.6f);
			num--;
			this.countDownText.text = string.Empty + num;
			StartCoroutine(NumberCountDown(num));
		} else {
			countDownText.text = string.Empty;
		}
	}

	/// <summary>
	/// Shows the tag at high straight away, with no counting.
	/// </summary>
	public void BonusPointsCountDown(int low, int high){
		bonusPointsTag.gameObject.SetActive (true);
		bonusPointsTag.text = "Bonus Points: " + high;
	}

	/// <summary>
	/// Counts up by 100, one step per wait, until low is no longer below high; low 0 and high 250
	/// shows 100, 200 and 300, so the last value passes high when the gap isn't a multiple of 100.
	/// </summary>
	private IEnumerator NumberCountDown(int low, int high, float seconds){
		if (low < high) {
			low += 100;
			bonusPointsTag.text = "Bonus Points: " + low;
			yield return new WaitForSeconds (seconds);
			StartCoroutine (NumberCountDown (low, high, seconds));
		}

	}

	/// <summary>
	/// EscapeURL percent-encodes the store link so its own '?', '=' and '&amp;' stay inside the
	/// share query parameter; the Twitter and Google+ methods build their links the same way.
	/// </summary>
	public void ShareGameOnFacebook(){
		string postURL = "https://www.facebook.com/sharer/sharer.php?u=" + WWW.EscapeURL("https://play.google.com/store/apps/details?id=com.CALVEDOR.INSATIABLE_SPIDER&hl=en");
		Application.OpenURL(postURL);
	}

	public void ShareGameOnTwitter(){
		string postURL = "http://twitter.com/home?status=" + WWW.EscapeURL("https://play.google.com/store/apps/details?id=com.CALVEDOR.INSATIABLE_SPIDER&hl=en");
		Application.OpenURL(postURL);
	}

	public void ShareGameOnGooglePlus(){
		string postURL = "https://plus.google.com/share?url=" + WWW.EscapeURL("https://play.google.com/store/apps/details?id=com.CALVEDOR.INSATIABLE_SPIDER&hl=en");
		Application.OpenURL(postURL);
	}

	public void MoreGames(){
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=CALVEDOR&hl=en");
		} else {
			Application.OpenURL("http://calvedor.itch.io/");
		}
	}
}
