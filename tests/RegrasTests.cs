/*
 * Checks rules the scene tests pass over: Energy spending and recovery on a bare object,
 * restarting the attack combo, and skills used with too little energy.
 */
using UnityEngine;
using Xunit;

public class RegrasTests : Cena
{
    [Fact]
    public void EnergiaGastaTudoOuNadaERecuperaAteOMaximo()
    {
        // One frame runs before use. Spending 2 from 3 leaves 1, a second request for 2 is refused
        // and takes nothing, and recovering 5 stops at the maximum of 3.
        Energy energia = new GameObject("Energia").AddComponent<Energy>();
        Engine.Frame();
        Assert.True(energia.UseEnergy(2));
        Assert.False(energia.UseEnergy(2));
        Assert.Equal(1, energia.currentEnergy);
        energia.RecoverEnergy(5);
        Assert.Equal(3, energia.currentEnergy);
    }

    [Fact]
    public void ComboParadoRecomecaEForceStopAttackEncerra()
    {
        Fase1();
        Jogar("Space", "Space", "- 40");
        Assert.Equal(2, Parametro("attackIndex"));
        // ForceStopAttack hides the Hitbox and clears isAttacking at once. After a pause, the next
        // Space starts again at 1.
        Comp<PlayerCombatBuffered>("Player").ForceStopAttack();
        Assert.False(Obj("Hitbox").activeSelf);
        Assert.Equal(false, Parametro("isAttacking"));
        Jogar("- 60", "Space");
        Assert.Equal(1, Parametro("attackIndex"));
    }

    [Fact]
    public void HabilidadeSemEnergiaNaoFazNadaEInvestidaNaoSeSobrepoe()
    {
        Fase1();
        Energy energia = Comp<Energy>("Player");
        // Two dashes in a row cost only one point, from 3 to 2.
        Jogar("LeftShift+Space", "LeftShift+Space", "- 30");
        Assert.Equal(2, energia.currentEnergy);

        // Sem energia, W e Space fazem só o pulo e o golpe comuns.
        energia.currentEnergy = 0;
        float x = Player.position.x;
        // With no energy, the super jump is only a normal jump and stays below y 5. The dash
        // spends nothing and does not carry the player a unit forward.
        Jogar("LeftShift+W", "- 40");
        Assert.True(Player.position.y < 5f);
        Jogar("- 60", "LeftShift+Space", "- 30");
        Assert.Equal(0, energia.currentEnergy);
        Assert.True(Player.position.x < x + 1f);
    }
}
