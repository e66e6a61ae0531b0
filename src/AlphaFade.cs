/*
 * Fades a sprite's alpha between minimum and maximum over duration seconds, timed from Start,
 * keeping its colour white, and can destroy the object once duration has passed.
 */
using UnityEngine;
using System.Collections;

public class AlphaFade : MonoBehaviour
{
    public float minimum = 0.0f;
    public float maximum = 1f;
    public float duration = 5.0f;
    public bool FadeOut;
    public bool DestroyAfterDuration;
    float startTime;
    SpriteRenderer sprite;

    void Start()
    {
        startTime = Time.time;
        sprite = GetComponent<SpriteRenderer>();
        if(DestroyAfterDuration)
        {
            StartCoroutine(DestroySelf(duration));
        }
    }

    // smooth interpolation between transition states
    void Update()
    {

        if (!FadeOut)
        {
            // t exceeds 1 after duration, but SmoothStep clamps it, so alpha then holds at the end
            // value; for example with duration 5, 2.5 seconds in gives t = 0.5 and alpha 0.5
            // between 0 and 1.
            float t = (Time.time - startTime) / duration;
            sprite.color = new Color(1f, 1f, 1f, Mathf.SmoothStep(minimum, maximum, t));
        }

        else
        {
            float t = (Time.time - startTime) / duration;
            // Swapping the arguments runs alpha from maximum down to minimum.
            sprite.color = new Color(1f, 1f, 1f, Mathf.SmoothStep(maximum, minimum, t));

        }
    }

    IEnumerator DestroySelf(float duration)
    {
        yield return new WaitForSeconds(duration);
        Destroy(this.gameObject);
    }

}
