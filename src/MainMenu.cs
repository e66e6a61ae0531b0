/*
 * Scene-switching handlers for menu buttons. LoadGame loads the game scene directly, while the
 * stats, help and about handlers go through the LoadScene coroutine before loading their named
 * scene.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadGame()
    {
        Application.LoadLevel("GameScene");
    }

    public void LoadStats()
    {
        StartCoroutine(LoadScene("StatsScene"));
    }

    public void LoadHelp()
    {
        StartCoroutine(LoadScene("HelpScene"));
    }

    public void LoadAbout()
    {
        StartCoroutine(LoadScene("AboutScene"));
    }

    IEnumerator LoadScene(string sceneName)
    {
        // Yielding even a zero-second wait moves the load out of the calling button handler.
        yield return new WaitForSeconds(0.0f);
        Application.LoadLevel(sceneName);
    }
}
