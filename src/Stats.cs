/*
 * Keeps the high score in PlayerPrefs. Start reads the stored best and finds the spider;
 * UpdateHighScore saves the spider's score only when it beats that best, and DeleteAllStats clears
 * all stored preferences.
 */
using UnityEngine;

public class Stats : MonoBehaviour {

    private int lastHighScore;
    private GameObject spider;
    void Start()
    {

        lastHighScore = PlayerPrefs.GetInt("highScore");
        spider = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {

    }

    public void DeleteAllStats()
    {
        PlayerPrefs.DeleteAll();
    }

    public void UpdateHighScore()
    {
        int score = spider.GetComponent<SpiderBossController>().Score;
        if (score > lastHighScore)
        {
            PlayerPrefs.SetInt("highScore", score);
        }
        Debug.Log(PlayerPrefs.GetInt("highScore"));
    }
}
