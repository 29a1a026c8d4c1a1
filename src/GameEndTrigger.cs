using UnityEngine;

public class GameEndTrigger : MonoBehaviour
{
    [Header("Tela de Fim de Jogo")]
    public GameObject telaFim;  // Arraste a tela de fim na Inspector

    [Header("Configurações")]
    public bool pausarJogo = true; // Se quiser pausar o jogo ao chegar no fim

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            telaFim.SetActive(true);  // Mostra tela de término

            if (pausarJogo)
                Time.timeScale = 0f;   // Pausa o jogo
        }
    }
}
