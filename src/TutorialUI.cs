/*
 * Runs the first-play tutorial banners and pauses the game while one is open. The object turns
 * itself off once the stored tutorial flag is set, which TriedTutorial does. Otherwise banner 1
 * opens on a scene loaded after app start, and banner 3 opens the first time the spider's score
 * rises above zero. FixedUpdate turns the pause flag into a time scale, and DisableSelf closes a
 * banner and resumes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUI : MonoBehaviour
{
    private GameObject tutorial1;
    private GameObject tutorial2;
    private GameObject tutorial3;

    private SpiderBossController spider;
    private bool paused;
    private bool callTutorial3Once = true;

    void Awake()
    {
        // Any nonzero stored value counts as done; on a first run the key is absent and GetInt
        // returns 0.
        var triedTutorial = PlayerPrefs.GetInt("tutorial");

        if (triedTutorial != 0)
        {
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        spider = GameObject.FindGameObjectWithTag("Player").GetComponent<SpiderBossController>();

        tutorial1 = transform.FindChild("1").gameObject;
        tutorial2 = transform.FindChild("2").gameObject;
        tutorial2.SetActive(false);

        tutorial3 = transform.FindChild("3").gameObject;
        tutorial3.SetActive(false);

        if (Time.time > 0.1)
        {
            tutorial1.SetActive(true);
            paused = true;

        }
        else
        {
            tutorial1.SetActive(false);
            paused = false;
        }


    }

    void Update()
    {
        if (spider.Score > 0 && callTutorial3Once)
        {
            paused = true;
            enableNextTutorialBanner(tutorial3);

            callTutorial3Once = false;
        }
    }

    void FixedUpdate()
    {
        if (paused)
        {
            Debug.Log("paused");
            // Reapplied every physics step while a banner is open. At timeScale 0 FixedUpdate
            // stops running, so DisableSelf sets the time scale back itself.
            Time.timeScale = 0;
        }
        else
        {
            Debug.Log("not paused");
            Time.timeScale = 1;
        }
    }
    public void TriedTutorial()
    {
        PlayerPrefs.SetInt("tutorial", 1);
    }

    public void DisableSelf(GameObject tutorialBanner)
    {
        paused = false;
        Time.timeScale = 1;
        tutorialBanner.SetActive(false);
    }

    public void enableNextTutorialBanner(GameObject nextBanner)
    {

        paused = true;
        nextBanner.SetActive(true);
    }
}
