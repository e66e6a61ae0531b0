/*
 * Fades a splash logo out through its CanvasRenderer alpha, then deactivates it. The PlayerPrefs
 * "showLogo" flag is set in Awake only within the first 0.1 seconds after launch and cleared when
 * the fade ends. Later loads therefore read 0 and hide the logo at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameLogoFadeOut : MonoBehaviour
{

    CanvasRenderer studioLogo;
    Color gameStudioPageColor;
    float counter = .7f;
    // Use this for initialization
    void Awake()
    {

        if (Time.time < .1f)
        {
            PlayerPrefs.SetInt("showLogo", 1);
        }

    }
    void Start()
    {
        studioLogo = GetComponent<CanvasRenderer>();
        gameStudioPageColor = studioLogo.GetColor();

    }

    // Update is called once per frame
    void Update()
    {
        if (studioLogo != null && PlayerPrefs.GetInt("showLogo") == 1)
        {
            if (studioLogo.GetColor().a > 0)
            {
                Debug.Log(studioLogo.GetColor().a);
                // The step is 0.001 times counter squared, so the fade speeds up: 0.00049 on the
                // first frame, about 0.0029 ten frames later when counter reaches 1.7.
                gameStudioPageColor.a = studioLogo.GetColor().a - .001f * counter * counter;
                studioLogo.SetColor(gameStudioPageColor);
                counter += .1f;
            }
            else
            {
                // Once alpha reaches zero or below, the logo is hidden and the flag cleared.
                studioLogo.gameObject.SetActive(false);
                PlayerPrefs.SetInt("showLogo", 0);
            }

        }

        else
        {
            studioLogo.gameObject.SetActive(false);
        }
        
        



    }

    IEnumerator FadeLogo()
    {
        yield return new WaitForSeconds(1f);




    }
}
