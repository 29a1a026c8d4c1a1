/*
 * While the player's Vida life is at or below lowLifeThreshold, the life and energy HUD images
 * alternate between blinkColor and their Start colors. When life rises above the threshold, the
 * blinking stops and the colors are restored. isBlinking keeps a single blink routine running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUDCriticalBlink : MonoBehaviour
{
    [Header("Referência da vida do player")]
    public Vida vidaPlayer;

    [Header("HUDs que devem piscar")]
    public Image hudVidaImage;
    public Image hudEnergiaImage;

    [Header("Configuração do Piscar")]
    public int lowLifeThreshold = 1;
    public float blinkSpeed = 0.3f;
    public Color blinkColor = new Color(1f, 0f, 0f, 0.7f); // vermelho leve

    private bool isBlinking = false;

    private Color vidaOriginalColor;
    private Color energiaOriginalColor;

    void Start()
    {
        if (hudVidaImage != null)
            vidaOriginalColor = hudVidaImage.color;

        if (hudEnergiaImage != null)
            energiaOriginalColor = hudEnergiaImage.color;
    }

    void Update()
    {
        if (vidaPlayer.vAtual <= lowLifeThreshold && !isBlinking)
        {
            // StartCoroutine runs the routine up to its first yield, so isBlinking is already set
            // before the next frame checks it.
            StartCoroutine(BlinkRoutine());
        }

        if (vidaPlayer.vAtual > lowLifeThreshold && isBlinking)
        {
            // Stopping can catch the images mid-tint, which is why the colors are reset next.
            StopAllCoroutines();
            ResetHUDColors();
            isBlinking = false;
        }
    }

    IEnumerator BlinkRoutine()
    {
        isBlinking = true;

        // One cycle lasts twice blinkSpeed, 0.6 s by default.
        while (true)
        {
            // Aplica vermelho leve
            hudVidaImage.color = blinkColor;
            hudEnergiaImage.color = blinkColor;

            yield return new WaitForSeconds(blinkSpeed);

            // Retorna ao normal
            hudVidaImage.color = vidaOriginalColor;
            hudEnergiaImage.color = energiaOriginalColor;

            yield return new WaitForSeconds(blinkSpeed);
        }
    }

    void ResetHUDColors()
    {
        hudVidaImage.color = vidaOriginalColor;
        hudEnergiaImage.color = energiaOriginalColor;
    }
}
