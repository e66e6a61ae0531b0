/*
 * Shows the round's remaining time as a health percentage in a UI Text, read from the spider's
 * timeLapse each frame. The number stays hidden for two seconds after start, shows 0% once the
 * spider is killed, and switches to a time-out message whenever the spider is not attacking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    private SpiderBossController spiderBoss;
    private Text timeText;
    
    private bool startCountDown;

    void Awake()
    {
        spiderBoss = GameObject.FindGameObjectWithTag("Player").GetComponent<SpiderBossController>();
        timeText = GetComponent<Text>();
        startCountDown = false;
    }

    void Start()
    {

        StartCoroutine(CountDown());
    }

    void Update()
    {
        if (spiderBoss.IsKilled)
        {
            timeText.text = "Health: 0%";
        }
        else
        {
            if (spiderBoss.isAttacking && startCountDown)
            {
                int remainingTime;
                if (spiderBoss.timeLapse > 99)
                {
                    remainingTime = 1000;
                }
                else
                {
                    // Remaining seconds times 10, truncated, so 7.46 s shows 74%; above 99 s the
                    // value is pinned at 1000.
                    remainingTime = (int)((spiderBoss.timeLapse * 100) / 10);
                }
                timeText.text = "Health: " + remainingTime + "%";
                Time.timeScale = 1;
            }
            else if (spiderBoss.isAttacking && !startCountDown)
            {
                timeText.text = "Health:";

            }
            else
            {
                timeText.text = "     Time Out";

            }
        }
    }

    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(2f);
        startCountDown = true;
    }
}
