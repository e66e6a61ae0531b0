using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsMain : MonoBehaviour {	
	
	int highScore;
	int totalScore;
	
	/// <summary>
	/// Static, so the level is shared by all instances; UpdateStatsPanel reloads it from
	/// PlayerPrefs on each refresh.
	/// </summary>
	static int webSpeedMultiplier = 1;
	GameObject stats;
	GameObject deleteStatsPanel;
	Text webSpeedMultiplierText;
	Text statsText;
	Text description;
	Text webSpeedText;
	int scoreCostToLevelUp;
	
	
	
	
	int speedCalculationMultiplier = 20000; //this number is needed in the equation to define how many points are needed to level up each time
	int highestSpeedMultiplierPossible = 6;
	
	void Awake(){
		// Awake runs before Start, so the first UpdateStatsPanel already reads a level of at least
		// 1.
		if(!PlayerPrefs.HasKey ("webSpeedMultiplier")){
			PlayerPrefs.SetInt("webSpeedMultiplier", 1);
		}
	}
	
	

	// Use this for initialization
	void Start () {
		description = GameObject.Find("description").GetComponent<Text>();
		stats = GameObject.Find ("Stats");
		// GameObject.Find only returns active objects, so the panel must be active when the scene
		// loads; UpdateStatsPanel hides it afterwards.
		deleteStatsPanel = GameObject.Find ("DeleteStatsPanel");
		statsText = stats.GetComponent<Text>();
		webSpeedText = GameObject.Find ("WebSpeedText").GetComponent<Text>();
		
		
		UpdateStatsPanel ();
		
	}
	
	// Update is called once per frame
	void Update () {		
		
	}
	
	public void UpdateStatsPanel(){
		
		
		
		webSpeedMultiplier = PlayerPrefs.GetInt("webSpeedMultiplier");
		webSpeedMultiplierText = GameObject.Find ("WebSpeedMultiplier").GetComponent<Text>();
		webSpeedMultiplierText.text = "" + webSpeedMultiplier;
		
		if(deleteStatsPanel != null){
			deleteStatsPanel.SetActive(false);
		}else{
			Debug.Log ("Can't find deleteStatsPanel");
		}
		
		
		
		highScore = PlayerPrefs.GetInt("highScore");
		totalScore = PlayerPrefs.GetInt("totalScore");
		
		statsText.text = "" + "Top Score: " + highScore + "\n  Total Score: " + totalScore;
		
		scoreCostToLevelUp = ScoreCostForUpgradeCalculation(webSpeedMultiplier);
		
		webSpeedText.text = "Points For Next Level: " + scoreCostToLevelUp;
		
		
		if(webSpeedMultiplier >= highestSpeedMultiplierPossible){
			description.text = "     Web Speed is Maximized";
			webSpeedText.text = "Another Webspeed Level Up Is Not Allowed By The Laws of Physics";
		}else{
			description.text = "     Spend Points to Upgrade  web Speed";
		}
		
	}

	
	public void BackToGameScene(){
		PlayerPrefs.SetInt("showStartButton",1); //indicates to the GameScene that the 'Go' button should be shown
		Application.LoadLevel("GameScene");
	}
	
	//animates by living a pause before actually loading the scene
	IEnumerator LoadScene(string sceneName, float time){
		yield return new WaitForSeconds(time);
		Application.LoadLevel (sceneName);
	}

	#region Deleteing Stats Panel
	
	public void EnableDeleteStatsPanel(){
		deleteStatsPanel.SetActive(true);
	}
	
	

	
	public void DeleteAllStats(){
		PlayerPrefs.DeleteAll ();
		//need to reset it manuallt so that every session does not start with and infinite default value
		if(!PlayerPrefs.HasKey ("webSpeedMultiplier")){
			PlayerPrefs.SetInt("webSpeedMultiplier", 1);
		}
		
		UpdateStatsPanel ();
		deleteStatsPanel.SetActive(false);
	}
	
	public void GoBackToStatsScene(){
		deleteStatsPanel.SetActive(false);
	}
	
	
	#endregion
	
	public void IncrementWebSpeed(){
		int oldScore = PlayerPrefs.GetInt("totalScore");
	
		// scoreCostToLevelUp is only set by UpdateStatsPanel, so that must have run (Start calls
		// it) before this check.
		if(oldScore >= scoreCostToLevelUp && webSpeedMultiplier < highestSpeedMultiplierPossible){
			//if the player has enough score for the upgrade and he has still not reached the limit for the max websped, then perform the upgrade
			oldScore = oldScore - scoreCostToLevelUp;
			PlayerPrefs.SetInt("totalScore", oldScore
			                   );
			
			webSpeedMultiplier = webSpeedMultiplier + 1;
			PlayerPrefs.SetInt("webSpeedMultiplier", webSpeedMultiplier
			);
			
			// Refreshing recomputes the cost for the new level and shows the new total.
			UpdateStatsPanel();
			Debug.Log ("imcremented web speed");
		}else{
			return; //prevents too much indentation for a bad condition
		}
		
	}

	private int ScoreCostForUpgradeCalculation(int speedMultiplier){
		// Cost grows with the square of the level: level 1 costs 20000, level 2 costs 80000, level
		// 5 costs 500000.
		return speedCalculationMultiplier * (speedMultiplier * speedMultiplier);
					
	}		
}
