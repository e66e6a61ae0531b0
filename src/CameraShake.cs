using UnityEngine;
using System.Collections;

/// <summary>
/// Jiggles the camera for a short while, then puts it back where it was. ExplosiveSpider calls
/// Shake just after its explosion.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float duration = 0.3f;
    public float magnitude = 0.2f;

    public void Shake()
    {
        StartCoroutine(Shaking());
    }

    IEnumerator Shaking()
    {
        Vector3 originalPosition = transform.position;
        float endTime = Time.time + duration;
        while (Time.time < endTime)
        {
            transform.position = originalPosition + new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), 0);
            yield return null;
        }
        transform.position = originalPosition;
    }
}
