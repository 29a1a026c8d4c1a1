/*
 * Holds the player's life and applies damage with a HUD shake, invincibility and game over. Each
 * frame it shows life and energy as sprites indexed by the current values.
 */
using UnityEngine;
using UnityEngine.UI; // IMPORTANTE: para trabalhar com UI Image

public class Vida : MonoBehaviour
{
    public int vMax = 5;     // vida máxima
    public int vAtual = 5;   // vida atual controlada por script
    public float tempoInvencivel = 1f;
    private Energy energy;

    [SerializeField] private Image hsVida;  
    [SerializeField] private Image hsEnergy;
    public Sprite[] hvCountLife;
    public Sprite[] hvCountEnergy;
    public bool invencivel = false;

    void Start()
    {
        energy = GetComponent<Energy>();
    }

    void Update()
    {
        HudUpdate_Vida();
    }

    void HudUpdate_Vida() { 
        
        // The arrays are indexed by the raw values, so hvCountLife needs an entry for every life
        // value from 0 to vMax, and hvCountEnergy one for every energy value from 0 to maxEnergy.
        hsVida.sprite = hvCountLife[vAtual];
        hsEnergy.sprite = hvCountEnergy[energy.currentEnergy];

        if (vAtual > vMax)
        {
            vAtual = vMax;
        }

        else if (vAtual < 0)
        {
            vAtual = 0;
        }

    }

    public void TomarDano(int quantidade)
    {
        // Hits during invincibility are dropped entirely, with no shake and no new invincibility
        // window.
        if (invencivel) return;

        vAtual -= quantidade;
        
        // Move a HUD apenas se não morreu
        if (vAtual > 0)
        {
            FindObjectOfType<HUDShake>().Shake();
        }
        
            PlayerInvencibilidade invencibilidade = GetComponent<PlayerInvencibilidade>();
        if (invencibilidade != null)
        {
            invencibilidade.AtivarInvencibilidade(tempoInvencivel);
        }

        if (vAtual <= 0)
        {
            vAtual = 0;
            GameOverManager.Instance.AtivarGameOver();
            GetComponent<Movimentar>().enabled = false;
        }

        HudUpdate_Vida();
    }
}
