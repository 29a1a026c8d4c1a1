using UnityEngine;

public class Energy : MonoBehaviour
{
    // Começa no máximo
    public int currentEnergy;
    public int maxEnergy = 3;

    void Start()
    {
        // Start fills energy, so any currentEnergy set in the Inspector is overwritten.
        currentEnergy = maxEnergy;
    }

    // Gasta energia e verifica se conseguiu
    public bool UseEnergy(int amount)
    {
        // All or nothing: with 1 left, UseEnergy(2) spends nothing and returns false.
        if (currentEnergy >= amount)
        {
            currentEnergy -= amount;
            return true;
        }
        return false;
    }

    // Recupera energia, sempre limitado ao máximo
    public void RecoverEnergy(int amount)
    {
        // Clamped to 0..maxEnergy, so 2 + 5 with a max of 3 gives 3.
        currentEnergy = Mathf.Clamp(currentEnergy + amount, 0, maxEnergy);
    }
}
