// O papel do host (o que o Unity faz): monta as cenas em código, ligadas como no Inspector,
// e as joga com as teclas lidas da entrada padrão.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Jogo
{
    // Os botões da cena, ligados como o OnClick deles.
    public static readonly Dictionary<string, Action> botoes = new Dictionary<string, Action>();

    public static void Main()
    {
        // Must come first: LoadScene looks the name up in Engine.scenes and, if it is missing,
        // only prints an error and builds nothing.
        Registrar();
        SceneManager.LoadScene("Menu");
        // One frame runs before the first printout. The menu's behaviours get Start and Update
        // once, and Time.time is already one frame (about 0.02 s) ahead.
        Engine.Frame();
        Tela();
        Executar(Console.In);
    }

    public static void Registrar()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Fase1"] = Fase1;
    }

    public static void Executar(TextReader entrada)
    {
        string linha;
        // Engine.running is checked before each read, so no further line is read once
        // Application.Quit has run. End of input also ends the loop.
        while (Engine.running && (linha = entrada.ReadLine()) != null)
        {
            // Only a line that ran its frames reprints the scene. A blank or rejected line prints
            // at most an error message.
            if (Linha(linha))
                Tela();
        }
    }

    // "D 30", "LeftShift+W", "- 60" (sem tecla) ou "click Play"; sem número, 1 quadro.
    public static bool Linha(string linha)
    {
        // RemoveEmptyEntries lets several spaces separate the parts, and a line of only spaces
        // gives no parts.
        string[] partes = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (partes.Length == 0)
            return false;
        int quadros = 1;
        var teclas = new List<KeyCode>();
        // The click branch never reads a count, so "click Play 5" still runs one frame.
        if (partes[0] == "click")
        {
            // O clique chega num quadro, como no Unity.
            if (partes.Length < 2 || !botoes.TryGetValue(partes[1], out Action clique))
            {
                Console.WriteLine($"Botão desconhecido: {linha}");
                return false;
            }
            // The handler is called outside any frame, so whatever it changes is in place before
            // the single frame that follows.
            clique();
        }
        else
        {
            // "-" means no key is held. "LeftShift+W" holds both keys together for every frame of
            // the line.
            foreach (string nome in partes[0] == "-" ? new string[0] : partes[0].Split('+'))
            {
                // Enum.TryParse also accepts numbers. "99" parses to a value that names no key,
                // and IsDefined rejects it, while "1" is accepted as the key D.
                if (!Enum.TryParse(nome, out KeyCode tecla) || !Enum.IsDefined(tecla))
                {
                    Console.WriteLine($"Tecla desconhecida: {nome}");
                    return false;
                }
                teclas.Add(tecla);
            }
            // Any integer passes, so "D 0" or "D -3" runs no frame yet still returns true, and the
            // scene is printed again.
            if (partes.Length > 1 && !int.TryParse(partes[1], out quadros))
            {
                Console.WriteLine($"Número de quadros inválido: {partes[1]}");
                return false;
            }
        }

        // No key is held before the first frame, so every key of this line counts as newly pressed
        // there. "W 3" gives GetKeyDown(W) true on frame one and false on frames two and three.
        Engine.Release();
        for (int i = 0; i < quadros && Engine.running; i++)
            Engine.Frame(teclas.ToArray());
        return true;
    }

    static void Tela()
    {
        Console.WriteLine($"--- t = {Time.time:0.00}");
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            string partes = string.Concat(g.GetComponents<Component>().Select(c => c switch
            {
                SpriteRenderer s => $" | sprite {s.sprite?.name} {s.color} flipX={s.flipX} order={s.sortingOrder}",
                Image i => $" | image {i.sprite?.name} {i.color}",
                Animator a => " | anim " + string.Join(" ", a.parameters.Select(p => $"{p.Key}={p.Value}")),
                AudioSource a => $" | audio {a.clip?.name} mute={a.mute} playing={a.isPlaying}",
                RectTransform r => $" | anchored {r.anchoredPosition}",
                _ => ""
            }));
            Console.WriteLine($"{g.name} {g.transform.position} scale {g.transform.localScale}{partes}");
        }
    }

    public static void Menu()
    {
        // Cleared first, so buttons bound by the previous scene cannot be clicked here.
        botoes.Clear();
        Manager manager = new GameObject("Manager").AddComponent<Manager>();
        // The private field is set after AddComponent has already run Awake, so only Start and
        // later code see "Fase1" there.
        Campo(manager, "Cena", "Fase1");
        Musica();
        MusicButton musica = new GameObject("Music").AddComponent<MusicButton>();
        botoes["Play"] = manager.BPlay;
        botoes["Exit"] = manager.BExit;
        botoes["Music"] = musica.ToggleMusic;
    }

    public static void Fase1()
    {
        botoes.Clear();
        Musica();

        // Player
        GameObject player = Objeto("Player", 0, 1, "Player");
        Rigidbody2D rb = player.AddComponent<Rigidbody2D>();
        Caixa<CapsuleCollider2D>(player, 0.8f, 1.8f, false);
        player.AddComponent<SpriteRenderer>();
        Animator anim = player.AddComponent<Animator>();
        // Antes do movimento e do combo, que leem as mesmas teclas e respeitam o specialLock.
        player.AddComponent<Habilidades>().dashHitbox = Golpe("DashHitbox", player);
        Movimentar movimentar = player.AddComponent<Movimentar>();
        Campo(movimentar, "rb", rb);
        Campo(movimentar, "anim", anim);
        player.AddComponent<Energy>();
        Vida vida = player.AddComponent<Vida>();
        vida.hvCountLife = Sprites("vida", 6);
        vida.hvCountEnergy = Sprites("energia", 4);
        player.AddComponent<PlayerInvencibilidade>();
        player.AddComponent<PlayerCombatBuffered>().hitbox = Golpe("Hitbox", player);
        LeavesTrigger folhas = player.AddComponent<LeavesTrigger>();

        // Chão, vazio e copa
        Caixa<BoxCollider2D>(Objeto("Ground", 15, -0.5f, "Ground"), 50, 1, false);
        // A trigger far below the ground. Overlapping it sends OnTriggerEnter2D to void_gameover
        // instead of stopping the player.
        Caixa<BoxCollider2D>(Objeto("Void", 15, -8), 80, 2, true).gameObject.AddComponent<void_gameover>();
        Campo(folhas, "layer", Objeto("Leaves", 0, 6).AddComponent<SpriteRenderer>());
        // Solid and tagged Ground like the floor, but inactive at the start, so it neither
        // collides nor is printed. LeavesTrigger gets it through its private leaves_collider
        // field.
        GameObject colisorFolhas = Caixa<BoxCollider2D>(Objeto("LeavesCollider", 0, 4.95f, "Ground"), 24, 0.5f, false).gameObject;
        colisorFolhas.SetActive(false);
        Campo(folhas, "leaves_collider", colisorFolhas);
        Campo(folhas, "playerlight", Objeto("PlayerLight", 0, 1));
        Campo(folhas, "background", Objeto("Background", 0, 5));
        Campo(folhas, "back_rays", Objeto("BackRays", 0, 5));
        Campo(folhas, "rays", Objeto("Rays", 0, 5));
        Campo(folhas, "tucanos", Objeto("Tucanos", 0, 7));

        // Onça
        GameObject oncaObj = Objeto("Onca", 8, 0.5f, "Enemy");
        oncaObj.AddComponent<Rigidbody2D>();
        Caixa<BoxCollider2D>(oncaObj, 1.6f, 1, false);
        oncaObj.AddComponent<SpriteRenderer>();
        oncaObj.AddComponent<Animator>();
        Onca onca = oncaObj.AddComponent<Onca>();
        onca.player = player.transform;
        onca.flashEffect = oncaObj.AddComponent<FlashDamage>();
        // Its parent is the Onca object, so (0, 0) is local and the hitbox moves with it. It
        // starts inactive, so it touches nothing until switched on.
        onca.hitbox_atack = Caixa<BoxCollider2D>(Objeto("OncaAtaque", 0, 0, "Untagged", oncaObj), 3, 1.5f, true).gameObject;
        onca.hitbox_atack.AddComponent<Onca_atack>();
        onca.hitbox_atack.SetActive(false);

        // Tucanos
        GameObject tucano = Objeto("Tucano", 0, 0, "Enemy");
        // gravityScale 0 keeps Physics2D from pulling the tucano down.
        tucano.AddComponent<Rigidbody2D>().gravityScale = 0;
        Caixa<BoxCollider2D>(tucano, 1, 0.8f, true);
        tucano.AddComponent<SpriteRenderer>();
        tucano.AddComponent<FlashDamage>();
        tucano.AddComponent<Tucano>();
        // The template leaves Engine.objects, so it is not updated, moved by physics or printed.
        // Only copies made from it with Instantiate join the scene.
        Engine.Prefab(tucano);
        Objeto("TucanoSpawner", 0, 7).AddComponent<TucanoSpawner>().tucanoPrefab = tucano;

        // Seguidores
        GameObject aereo = Objeto("Aereo", -6, 4);
        aereo.AddComponent<SpriteRenderer>();
        Aereo voa = aereo.AddComponent<Aereo>();
        voa.Block = player;
        voa.speed = 1;
        GameObject terrestre = Objeto("Terrestre", -8, 0.5f);
        terrestre.AddComponent<SpriteRenderer>();
        Terrestre anda = terrestre.AddComponent<Terrestre>();
        anda.player = player;
        anda.speed = 1;

        // HUD
        GameObject hud = Objeto("HUD", 0, 0);
        hud.AddComponent<RectTransform>();
        hud.AddComponent<HUDShake>();
        Image hudVida = Objeto("HUDVida", 0, 0, "Untagged", hud).AddComponent<Image>();
        Image hudEnergia = Objeto("HUDEnergia", 0, 0, "Untagged", hud).AddComponent<Image>();
        Campo(vida, "hsVida", hudVida);
        Campo(vida, "hsEnergy", hudEnergia);
        HUDCriticalBlink pisca = hud.AddComponent<HUDCriticalBlink>();
        pisca.vidaPlayer = vida;
        pisca.hudVidaImage = hudVida;
        pisca.hudEnergiaImage = hudEnergia;

        // Telas de game over e de fim
        GameObject gameOver = Objeto("GameOverManager", 0, 0);
        // telaGameOver starts inactive. AtivarGameOver turns it on and sets Time.timeScale to 0,
        // after which each Engine.Frame gives deltaTime 0 and Time.time stops.
        gameOver.AddComponent<GameOverManager>().telaGameOver = Tela("TelaGameOver", gameOver);
        GameObject fim = Objeto("Fim", 30, 2);
        Caixa<BoxCollider2D>(fim, 1, 6, true);
        // A trigger 6 units tall at x = 30, inside the 50-wide ground, which spans x = -10 to 40.
        fim.AddComponent<GameEndTrigger>().telaFim = Tela("TelaFim", fim);
    }

    /// <summary>
    /// The AudioSource is added first, so it is already on the object when MusicManager's Awake
    /// runs inside AddComponent.
    /// </summary>
    static void Musica()
    {
        GameObject objeto = new GameObject("MusicManager");
        objeto.AddComponent<AudioSource>();
        MusicManager musica = objeto.AddComponent<MusicManager>();
        musica.musicGameplay = new AudioClip { name = "musicGameplay" };
        musica.musicBoss = new AudioClip { name = "musicBoss" };
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to pai. With pai null they
    /// are world coordinates.
    /// </summary>
    static GameObject Objeto(string nome, float x, float y, string tag = "Untagged", GameObject pai = null)
    {
        var objeto = new GameObject(nome) { tag = tag };
        objeto.transform.parent = pai?.transform;
        objeto.transform.localPosition = new Vector3(x, y);
        return objeto;
    }

    static T Caixa<T>(GameObject objeto, float largura, float altura, bool gatilho) where T : Collider2D
    {
        T caixa = objeto.AddComponent<T>();
        caixa.size = new Vector2(largura, altura);
        caixa.isTrigger = gatilho;
        return caixa;
    }

    // Hitbox de ataque na frente do player, desligada.
    static GameObject Golpe(string nome, GameObject player)
    {
        // Placed at local (0.8, 0) under the player, so it follows the player's position and
        // scale. It is a trigger 1 wide and 1.6 tall.
        GameObject golpe = Caixa<BoxCollider2D>(Objeto(nome, 0.8f, 0, "PlayerAttack", player), 1, 1.6f, true).gameObject;
        golpe.AddComponent<PlayerAtack_Hitbox>();
        golpe.SetActive(false);
        return golpe;
    }

    static GameObject Tela(string nome, GameObject pai)
    {
        GameObject tela = Objeto(nome, 0, 0, "Untagged", pai);
        tela.SetActive(false);
        return tela;
    }

    /// <summary>
    /// Names run from nome0 up to nome followed by quantos - 1, and quantos 0 gives an empty array.
    /// </summary>
    static Sprite[] Sprites(string nome, int quantos) => Enumerable.Range(0, quantos).Select(i => new Sprite { name = nome + i }).ToArray();

    // Campos privados [SerializeField], como o Inspector os preenche.
    static void Campo(object alvo, string campo, object valor)
    {
        // A private field declared in a base class is not found. A misspelt name makes GetField
        // return null, so the call throws NullReferenceException.
        alvo.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(alvo, valor);
    }
}
