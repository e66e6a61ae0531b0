/*
 * Drives the background music. When the start button is not shown and the scene did not just load,
 * it plays the AudioSource's clip and switches to the boss loop clip four seconds later. From then
 * on, whichever comes first of the rock-closing end or the spider being killed swaps in the death
 * clip, played once without looping. Start looks up objects named "SpiderBoss" and "GameManager",
 * so both must exist by then.
 */
using UnityEngine;
using System.Collections;

public class AudioControl : MonoBehaviour
{

    public AudioClip deathAudio, spiderBossLoopAudio;
    private AudioSource backGroundMusic;
    private SpiderBossController spider;
    private GameManager gameManager;
    /// <summary>
    /// Shared by both Update checks so the death clip is started only once, even if both conditions
    /// hold later.
    /// </summary>
    private bool ChangeMusicOnce = true;

    void Start()
    {
        backGroundMusic = GetComponent<AudioSource>();
        spider = GameObject.Find("SpiderBoss").GetComponent<SpiderBossController>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Skipped during the first half second or while PlayerPrefs "showStartButton" is nonzero.
        if (PlayerPrefs.GetInt("showStartButton") == 0 && Time.time > .5f)
        {
            backGroundMusic.Play();
            StartCoroutine(SwitchBackgroundMusicToLoop());
        }
    }



    void Update()
    {
        if (gameManager.CloseRocks && ChangeMusicOnce && spider.gamefinished)
        {
            backGroundMusic.clip = deathAudio;
            backGroundMusic.Play();
            backGroundMusic.loop = false;
            ChangeMusicOnce = false;
        }

        if (spider.IsKilled && ChangeMusicOnce)
        {
            backGroundMusic.clip = deathAudio;
            backGroundMusic.Play();
            backGroundMusic.loop = false;
            ChangeMusicOnce = false;
        }
    }

    IEnumerator SwitchBackgroundMusicToLoop()
    {
        yield return new WaitForSeconds(4f);
        backGroundMusic.clip = spiderBossLoopAudio;
        backGroundMusic.Play();
    }
}
