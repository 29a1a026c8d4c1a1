/*
 * Makes Vida ignore damage for a given time while the sprite alternates between two red tints
 * every 0.1 s, then restores white and clears the flag. Vida starts it after each hit it takes.
 */
using System.Collections;
using UnityEngine;

public class PlayerInvencibilidade : MonoBehaviour
{
    private SpriteRenderer sprite;
    private Vida vida;

    void Start()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
        vida = GetComponent<Vida>();
    }

    public void AtivarInvencibilidade(float duracao)
    {
        StartCoroutine(InvencibilidadeRoutine(duracao));
    }

    IEnumerator InvencibilidadeRoutine(float duracao)
    {
        vida.invencivel = true;

        float tempo = 0f;
        bool estado = false;

        while (tempo < duracao)
        {
            estado = !estado;

            // mudança MUITO leve e rápida
            if (estado)
                sprite.color = new Color(1f, 0.3f, 0.3f, 0.6f);  // vermelho clarinho translúcido
            else
                sprite.color = new Color(1f, 0f, 0f, 1f);          // vermelho forte normal

            // Time is counted in fixed 0.1 s steps rather than real elapsed time, so the loop ends
            // after roughly duration divided by 0.1 swaps.
            tempo += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        sprite.color = Color.white;  // volta ao normal
        vida.invencivel = false;
    }
}
