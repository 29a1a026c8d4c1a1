/*
 * Briefly tints a sprite with flashColor and then restores its Start color; Onca and Tucano call
 * Flash when they are hit.
 */
using System.Collections;
using UnityEngine;

public class FlashDamage : MonoBehaviour
{
    public SpriteRenderer sr;
    public Color flashColor = new Color(1f, 0f, 0f, 0.6f); // VERMELHO transparente
    public float flashTime = 0.15f;

    private Color originalColor;

    void Start()
    {
        if (sr == null)
            sr = GetComponentInChildren<SpriteRenderer>();

        // The restore color is read once here, so every flash ends on this value.
        originalColor = sr.color;
    }

    public void Flash()
    {
        StartCoroutine(FlashRoutine());
    }

    IEnumerator FlashRoutine()
    {
        sr.color = flashColor;
        yield return new WaitForSeconds(flashTime);
        sr.color = originalColor;
    }
}
