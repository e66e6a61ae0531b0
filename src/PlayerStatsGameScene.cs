/*
 * Keeps the stored high score and a running total of all scores in PlayerPrefs.
 */
using UnityEngine;

public class PlayerStatsGameScene : MonoBehaviour {

	private GameObject spider;
	private int lastHighScore;
	private int totalScore;
	private float shootingSpeedMultiplier;

	// Use this for initialization
	void Start () {
		lastHighScore = PlayerPrefs.GetInt ("highScore");
		totalScore = PlayerPrefs.GetInt ("totalScore");
		spider = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Compares with the high score cached in Start: a stored 500 and a current 700 writes 700, and
	/// a total of 1000 becomes 1700.
	/// </summary>
	public void UpdateHighScore(int currentScore){
		if (currentScore > lastHighScore) {
			PlayerPrefs.SetInt ("highScore", currentScore);
			lastHighScore = currentScore;
		}

		totalScore += currentScore;
		PlayerPrefs.SetInt ("totalScore", totalScore);
	}

	
}
