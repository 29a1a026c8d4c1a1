/*
 * Drives whole scenes through the game's own input lines and checks what results: menu buttons,
 * music, walking and jumping, the attack combo, energy skills, damage and the HUD, game over, the
 * end of the level, and each enemy. Every test inherits Cena's constructor, so each one starts
 * with an empty object list, a running engine, time scale 1, cleared singletons and a fresh prefs
 * file. Most tests then call Fase1, advance with lines such as "- 30", and assert on objects found
 * by name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JogosTests : Cena
{
    [Fact]
    public void MenuPlayCarregaFase1EExitEncerra()
    {
        SceneManager.LoadScene("Menu");
        Jogar("- 1", "click Play");
        Assert.NotNull(Obj("Player"));
        Assert.Null(Obj("Manager"));

        SceneManager.LoadScene("Menu");
        // Executar reads the reader line by line. Once "click Exit" clears Engine.running it must
        // stop, so "D 10" is left unread and is the next line ReadLine returns.
        var entrada = new StringReader("- 1\nclick Exit\nD 10\n");
        Jogo.Executar(entrada);
        Assert.False(Engine.running);
        Assert.Equal("D 10", entrada.ReadLine());
    }

    [Fact]
    public void MusicaTocaMutaELembraDoMudo()
    {
        SceneManager.LoadScene("Menu");
        // Music is clicked in the menu before Play, so its mute must survive the load into Fase1,
        // where the clip switches to musicGameplay and keeps playing.
        Jogar("- 1", "click Music", "click Play", "- 1");
        // Single, unlike Obj, also fails if loading Fase1 left a second MusicManager behind.
        AudioSource audio = Engine.objects.Single(g => g.name == "MusicManager").GetComponent<AudioSource>();
        Assert.Equal("musicGameplay", audio.clip.name);
        Assert.True(audio.isPlaying);
        Assert.True(audio.mute);

        // Um MusicManager novo, no mesmo arquivo de prefs, começa mudo.
        Engine.objects.Clear();
        // Clearing the static instance as well as the objects lets the Menu load build a new
        // MusicManager. PlayerPrefs.path is kept, so the mute can only come from the stored
        // preference.
        MusicManager.instance = null;
        SceneManager.LoadScene("Menu");
        Jogar("- 1");
        audio = Comp<AudioSource>("MusicManager");
        Assert.True(audio.mute);
        // PlayBossMusic is reached through the static instance and must swap the clip on this same
        // AudioSource.
        MusicManager.instance.PlayBossMusic();
        Assert.Equal("musicBoss", audio.clip.name);
    }

    [Fact]
    public void MovimentoAndaViraPulaETrava()
    {
        Fase1();
        Rigidbody2D rb = Comp<Rigidbody2D>("Player");
        // After D 60 the player should be near x 3, and the range allows a little slack either
        // way.
        Jogar("D 60");
        Assert.InRange(Player.position.x, 2.8f, 3.2f);
        // Pressing A turns localScale.x negative and moves the player back left of where it was.
        Jogar("A 10");
        Assert.True(Player.localScale.x < 0);
        Assert.True(Player.position.x < 2.9f);

        // The second W comes while still airborne, so the vertical velocity stays below the 8 that
        // a fresh jump gives.
        Jogar("- 10", "W", "- 10", "W");
        Assert.True(Player.position.y > 2f);
        Assert.True(rb.velocity.y < 7f); // o segundo W no ar não pula
        // The "- 90" line lets the player land first, and only then does W set the velocity to
        // exactly 8.
        Jogar("- 90", "W");
        Assert.Equal(8f, rb.velocity.y); // pula de novo depois de pousar no chão

        Movimentar movimentar = Comp<Movimentar>("Player");
        Jogar("- 90");
        // While locked, D 30 leaves x unchanged. After UnlockMovement, the same input moves the
        // player more than one unit.
        movimentar.LockMovement();
        float x = Player.position.x;
        Jogar("D 30");
        Assert.Equal(x, Player.position.x);
        movimentar.UnlockMovement();
        Jogar("D 30");
        Assert.True(Player.position.x > x + 1f);
    }

    [Fact]
    public void ComboVai1_2_3EVoltaA1EAcertaAOnca()
    {
        Fase1();
        // Two quick Space presses followed by a wait leave attackIndex at 2. Each further press
        // advances it, and the press after 3 wraps back to 1.
        Jogar("Space", "Space", "- 40");
        Assert.Equal(2, Parametro("attackIndex"));
        Jogar("Space", "- 40");
        Assert.Equal(3, Parametro("attackIndex"));
        Jogar("Space", "- 50");
        Assert.Equal(1, Parametro("attackIndex"));

        // Fase1 is loaded again for a fresh onca. One hit from x 6 must leave its life at 1.
        Fase1();
        Player.position = new Vector3(6, 0.9f);
        Jogar("Space", "- 5");
        Assert.Equal(1, Comp<Onca>("Onca").life);
    }

    [Fact]
    public void HabilidadesInvestidaESuperPulo()
    {
        Fase1();
        Energy energia = Comp<Energy>("Player");
        Player.position = new Vector3(5, 0.9f);
        // The dash from x 5 removes the onca at once, even though the DashHitbox component itself
        // reports damage 1. It costs one energy point, leaving 2.
        Jogar("LeftShift+Space", "- 20");
        Assert.Null(Obj("Onca")); // a investida dá 2 de dano
        Assert.Equal(1, Obj("DashHitbox").GetComponent<PlayerAtack_Hitbox>().damage);
        Assert.Equal(2, energia.currentEnergy);

        // The super jump costs one more point, leaving 1, and lifts the player above y 5.2. The
        // HUDEnergia sprite name follows the remaining energy.
        Jogar("- 30", "LeftShift+W", "LeftShift+W", "- 60"); // o segundo, na preparação, não conta
        Assert.Equal(1, energia.currentEnergy);
        Assert.True(Player.position.y > 5.2f);
        Assert.Equal("energia1", Comp<Image>("HUDEnergia").sprite.name);
    }

    [Fact]
    public void VidaHudTremeInvencivelEPisca()
    {
        Fase1();
        Vida vida = Comp<Vida>("Player");
        Image hudVida = Comp<Image>("HUDVida");
        RectTransform hud = Comp<RectTransform>("HUD");
        // TomarDano is called directly. One step later the HUD shows vida4 and has moved off zero,
        // which is the shake.
        vida.TomarDano(1);
        Jogar("- 1");
        Assert.Equal(4, vida.vAtual);
        Assert.Equal("vida4", hudVida.sprite.name);
        Assert.NotEqual(Vector2.zero, hud.anchoredPosition);
        vida.TomarDano(1);
        Assert.Equal(4, vida.vAtual); // invencível por tempoInvencivel
        // After 70 more steps the shake is over and the player's sprite color is white again.
        Jogar("- 70");
        Assert.Equal(Vector2.zero, hud.anchoredPosition);
        Assert.Equal(Color.white, Comp<SpriteRenderer>("Player").color);

        // Three damage takes life from 4 to 1, and the life image takes HUDCriticalBlink's
        // blinkColor. Setting vAtual to 3 by hand turns it white on the next step.
        vida.TomarDano(3);
        Jogar("- 1");
        Assert.Equal(Comp<HUDCriticalBlink>("HUD").blinkColor, hudVida.color);
        vida.vAtual = 3;
        Jogar("- 1");
        Assert.Equal(Color.white, hudVida.color);
    }

    [Fact]
    public void GameOverPorVidaEPeloVazio()
    {
        Fase1();
        // Nine damage against a life of 5 ends at 0, not -4. That one call must show vida0,
        // activate TelaGameOver, set timeScale to 0 and disable Movimentar.
        Comp<Vida>("Player").TomarDano(9);
        Assert.Equal(0, Comp<Vida>("Player").vAtual);
        Assert.Equal("vida0", Comp<Image>("HUDVida").sprite.name);
        Assert.True(Obj("TelaGameOver").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Comp<Movimentar>("Player").enabled);

        // The time scale is restored by hand because game over left it at 0, and the constructor
        // that resets it runs only once per test.
        Time.timeScale = 1f;
        Fase1();
        // From x -9.5, walking left drops the player out of the level, and the fall also ends in
        // TelaGameOver.
        Player.position = new Vector3(-9.5f, 0.9f);
        Jogar("A 30", "- 120");
        Assert.True(Obj("TelaGameOver").activeSelf);
    }

    [Fact]
    public void FimDaFase()
    {
        Fase1();
        // From x 28, walking right reaches the end of the level, which shows TelaFim and stops
        // time.
        Player.position = new Vector3(28, 0.9f);
        Jogar("D 60");
        Assert.True(Obj("TelaFim").activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void OncaPersegueAtacaEMorreComDoisGolpes()
    {
        Fase1();
        Onca onca = Comp<Onca>("Onca");
        // With the player at 4.5, the onca moves left of 7.5 within ten steps. After 60 more steps
        // it has hit once, leaving life at 4.
        Player.position = new Vector3(4.5f, 0.9f);
        Jogar("- 10");
        Assert.True(onca.transform.position.x < 7.5f);
        Jogar("- 60");
        Assert.Equal(4, Comp<Vida>("Player").vAtual);

        // Each TakeDamage(1) is followed by one step so that any removal has taken effect. The
        // first hit leaves the object in place; the second removes it.
        onca.TakeDamage(1);
        Jogar("- 1");
        Assert.NotNull(Obj("Onca"));
        onca.TakeDamage(1);
        Jogar("- 1");
        Assert.Null(Obj("Onca"));
    }

    [Fact]
    public void TucanosLimiteDanoEGolpe()
    {
        Fase1();
        // maxTucanos is lowered to 2 before the long wait, so the spawner stops at two and the
        // static counter matches.
        Comp<TucanoSpawner>("TucanoSpawner").maxTucanos = 2;
        Jogar("- 400");
        GameObject[] tucanos = Engine.objects.Where(g => g.name == "Tucano").ToArray();
        Assert.Equal(2, tucanos.Length);
        Assert.Equal(2, TucanoSpawner.currentTucanoCount);

        CapsuleCollider2D capsula = Comp<CapsuleCollider2D>("Player");
        // A tucano placed on the player deals 1 damage and turns the capsule collider off. Twenty
        // steps later it is back on.
        tucanos[0].transform.position = Player.position;
        Jogar("- 1");
        Assert.Equal(4, Comp<Vida>("Player").vAtual);
        Assert.False(capsula.enabled);
        Jogar("- 20");
        Assert.True(capsula.enabled);
        Jogar("- 60"); // o primeiro já voou para longe do golpe

        // The second tucano is placed 1.3 units to the right, within reach of the attack. It is
        // still there after 30 steps, gone after 40 more, and the counter drops to 1.
        tucanos[1].transform.position = Player.position + new Vector3(1.3f, 0);
        Jogar("Space", "- 30");
        Assert.Contains(tucanos[1], Engine.objects);
        Jogar("- 40");
        Assert.DoesNotContain(tucanos[1], Engine.objects);
        Assert.Equal(1, TucanoSpawner.currentTucanoCount);

        // Destruído antes de reappearTime, o tucano ainda religa a cápsula.
        tucanos[0].transform.position = Player.position;
        Jogar("- 1");
        Assert.False(capsula.enabled);
        Object.Destroy(tucanos[0]);
        Jogar("- 1");
        Assert.True(capsula.enabled);
    }

    [Fact]
    public void AereoETerrestreSeguemOPlayer()
    {
        Fase1();
        // After 30 steps both followers have moved right and face with a negative localScale.x.
        // Moving the player to x -20 turns both to a positive scale on the next step.
        Transform aereo = Obj("Aereo").transform, terrestre = Obj("Terrestre").transform;
        float xAereo = aereo.position.x, xTerrestre = terrestre.position.x;
        Jogar("- 30");
        Assert.True(aereo.position.x > xAereo && aereo.localScale.x < 0);
        Assert.True(terrestre.position.x > xTerrestre && terrestre.localScale.x < 0);

        Player.position = new Vector3(-20, 0.9f);
        Jogar("- 1");
        Assert.True(aereo.localScale.x > 0 && terrestre.localScale.x > 0);
    }

    [Fact]
    public void CopaAcimaE_Abaixo()
    {
        Fase1();
        // Dropped from y 8, the player lands on the leaves. The leaves' sortingOrder becomes -1,
        // LeavesCollider turns on, and the light, rays and background are switched off.
        Player.position = new Vector3(0, 8);
        Jogar("- 120");
        Assert.Equal(-1, Comp<SpriteRenderer>("Leaves").sortingOrder);
        Assert.True(Obj("LeavesCollider").activeSelf);
        Assert.False(Obj("PlayerLight").activeSelf || Obj("Rays").activeSelf || Obj("BackRays").activeSelf || Obj("Background").activeSelf);
        Assert.InRange(Player.position.y, 5.2f, 6.2f); // as folhas seguram o player

        // Back below at y 0.9, a single step restores sortingOrder 20 and switches those objects
        // back.
        Player.position = new Vector3(0, 0.9f);
        Jogar("- 1");
        Assert.Equal(20, Comp<SpriteRenderer>("Leaves").sortingOrder);
        Assert.False(Obj("LeavesCollider").activeSelf);
        Assert.True(Obj("PlayerLight").activeSelf && Obj("Rays").activeSelf && Obj("BackRays").activeSelf && Obj("Background").activeSelf);
    }
}
