using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// O stand-in guarda uma só cena.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Cada teste monta as cenas com os builders do programa e joga linhas como as da entrada.
public abstract class Cena
{
    protected Cena()
    {
        Engine.objects.Clear();
        Engine.running = true;
        Time.timeScale = 1f;
        MusicManager.instance = null;
        GameOverManager.Instance = null;
        TucanoSpawner.currentTucanoCount = 0;
        PlayerPrefs.path = Path.GetTempFileName();
        Jogo.Registrar();
    }

    protected static void Jogar(params string[] linhas)
    {
        foreach (string linha in linhas)
            Assert.True(Jogo.Linha(linha), linha);
    }

    protected static GameObject Obj(string nome) => Engine.objects.FirstOrDefault(g => g.name == nome);

    protected static T Comp<T>(string nome) => Obj(nome).GetComponent<T>();

    protected static Transform Player => Obj("Player").transform;

    // Carrega a fase e espera o player pousar no chão.
    protected static void Fase1()
    {
        SceneManager.LoadScene("Fase1");
        Jogar("- 30");
    }

    protected static object Parametro(string nome) => Comp<Animator>("Player").parameters[nome];
}
