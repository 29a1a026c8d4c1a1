using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    public static GameOverManager Instance;

    [Header("Tela de Game Over")]
    public GameObject telaGameOver;  // Arraste a tela de game over na Inspector

    void Awake()
    {
        Instance = this;
    }

    public void AtivarGameOver()
    {
        telaGameOver.SetActive(true);  // Mostra tela de game over
        Time.timeScale = 0f;           // Pausa o jogo
    }
}
