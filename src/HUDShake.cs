/*
 * Jitters this HUD element's RectTransform by random offsets of up to shakeStrength on each axis,
 * every frame for shakeDuration seconds, then snaps it back to its Start position. Vida calls
 * Shake when the player survives a hit.
 */
using System.Collections;
using UnityEngine;

public class HUDShake : MonoBehaviour
{
    public float shakeDuration = 0.4f;
    public float shakeStrength = 8f;

    private RectTransform rect;
    private Vector3 originalPos;
    private bool isShaking = false;

    void Start()
    {
        rect = GetComponent<RectTransform>();
        originalPos = rect.anchoredPosition;
    }

    public void Shake()
    {
        // Calls made while a shake is running are ignored rather than restarting it.
        if (!isShaking)
            StartCoroutine(ShakeRoutine());
    }

    IEnumerator ShakeRoutine()
    {
        isShaking = true;

        float timer = 0f;

        while (timer < shakeDuration)
        {
            timer += Time.deltaTime;

            float offsetX = Random.Range(-shakeStrength, shakeStrength);
            float offsetY = Random.Range(-shakeStrength, shakeStrength);

            rect.anchoredPosition = originalPos + new Vector3(offsetX, offsetY);
            yield return null;
        }

        rect.anchoredPosition = originalPos;
        isShaking = false;
    }
}
