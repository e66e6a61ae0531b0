/*
 * Slides a UI element horizontally when a UI event calls one of the Fade methods. Each call stores
 * the element's RectTransform and a target position in shared fields, plays the click sound if one
 * is assigned, and sets a flag. Update then eases anchoredPosition toward the target every frame.
 * The flags are never cleared here, so easing continues indefinitely, and a later call redirects
 * the same easing to the newly passed element.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFader : MonoBehaviour
{
    public AudioSource buttonClickAudio;
    bool lerpButton, lerpButtonComeBack;
    RectTransform buttonTextTransform;
    Vector2 originalPosition, targetPosition;

    void Start()
    {
    }

    void Update()
    {
        if (lerpButton)
        {
            // Lerp by a fixed fraction moves the element that share of the remaining gap each
            // frame, giving an ease-out; with a 0.02 fixed timestep the fraction is 0.4.
            buttonTextTransform.anchoredPosition = Vector2.Lerp(buttonTextTransform.anchoredPosition, targetPosition, 20.0f * Time.fixedDeltaTime);
            
        }

        if (lerpButtonComeBack)
        {
            // Half the rate of the outward slide, so the nudge is gentler.
            buttonTextTransform.anchoredPosition = Vector2.Lerp(buttonTextTransform.anchoredPosition, targetPosition, 10.0f * Time.fixedDeltaTime);

            if (buttonTextTransform.anchoredPosition.x > targetPosition.x)
            {
                buttonTextTransform.anchoredPosition = Vector2.Lerp(buttonTextTransform.anchoredPosition, originalPosition, 10.0f * Time.fixedDeltaTime);
            }
           
        }
    }

    public void FadeButtonToRight(GameObject button)
    {
        buttonTextTransform = button.GetComponent<RectTransform>();
        // 1500 units right places the element well off screen.
        targetPosition = buttonTextTransform.anchoredPosition + new Vector2(1500.0f, 0.0f); ;
        if(buttonClickAudio != null)
        {
            buttonClickAudio.Play();
        }
        lerpButton = true;
    }

    public void FadeButtonToLeft(GameObject button)
    {
        buttonTextTransform = button.GetComponent<RectTransform>();
        // Only 1000 units for the leftward slide.
        targetPosition = buttonTextTransform.anchoredPosition - new Vector2(1000.0f, 0.0f); ;
        if(buttonClickAudio != null)
        {
            buttonClickAudio.Play();
        }
        lerpButton = true;
    }

    public void FadeButtonComeBack(GameObject button)
    {
        buttonTextTransform = button.GetComponent<RectTransform>();
        // originalPosition is recorded only here, for the return branch in Update.
        originalPosition = buttonTextTransform.anchoredPosition;
        // Target is a small 20-unit nudge to the right.
        targetPosition = buttonTextTransform.anchoredPosition + new Vector2(20.0f, 0.0f);
        if(buttonClickAudio != null)
        {
            buttonClickAudio.Play();
        }
        lerpButtonComeBack = true;
    }

    public void ButtonSound()
    {
        if(buttonClickAudio != null)
        {
            buttonClickAudio.Play();
        }
    }
}
