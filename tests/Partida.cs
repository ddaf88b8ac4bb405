using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in has one player loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new start of the program for each test, with its own data folder.</summary>
public abstract class Partida : IDisposable
{
    protected readonly string pasta = Path.Combine(Path.GetTempPath(), "jogo-testes-" + Guid.NewGuid().ToString("N"));
    protected Jogador jogador = new Jogador();

    protected Partida()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", pasta);
        NovoInicio();
        Cenas.Registrar();
    }

    public void Dispose()
    {
        if (Directory.Exists(pasta))
            Directory.Delete(pasta, true);
    }

    protected string Save => Path.Combine(pasta, "save.json");

    /// <summary>As when the program is closed and started again: statics are as the runtime leaves them fresh.</summary>
    protected void NovoInicio()
    {
        EngineLoop.Reset();
        DogTag.Instance = null;
        GameManager.kingdomFama = GameManager.kingdomMoral = GameManager.kingdomRecursos = GameManager.kingdomEquipamento = 50;
        GameManager.kingdomLegalidade = 0;
        GameManager.KFacress = GameManager.KMacress = GameManager.KRacress = GameManager.KEacress = 0;
        jogador = new Jogador();
    }

    protected string Iniciar(string cena = "tela inicial") => jogador.Iniciar(cena);

    protected string Jogar(params string[] gestos)
    {
        string tela = null;
        foreach (string gesto in gestos)
            tela = jogador.Executar(gesto);
        return tela;
    }

    /// <summary>A click with no time after it.</summary>
    protected static void Clicar(string nome)
    {
        EngineLoop.hover = Achar<Transform>(nome).gameObject;
        EngineLoop.mouseHeld = true;
        Quadros(1);
        EngineLoop.mouseHeld = false;
        Quadros(1);
    }

    /// <summary>From the title into a game, with its first card dealt.</summary>
    protected GameManager NoJogo()
    {
        Iniciar();
        Jogar("click Botao1");
        return Achar<GameManager>("GameManager");
    }

    /// <summary>Puts a card of the scene's data on the table, as a draw does.</summary>
    protected Card Mostrar(int cardID)
    {
        GameManager gm = Achar<GameManager>("GameManager");
        Card card = gm.resourceManager.cards.First(c => c.cardID == cardID);
        gm.LoadCard(card);
        return card;
    }

    /// <summary>Runs frames until the scene is loaded, a second at most.</summary>
    protected static void AteACena(string cena)
    {
        for (int n = 0; n < 60 && SceneManager.GetActiveScene().name != cena; n++)
            Quadros(1);
        Assert.Equal(cena, SceneManager.GetActiveScene().name);
    }

    protected static T Achar<T>(string nome) where T : class =>
        EngineLoop.Objects.First(o => o.name == nome).GetComponent<T>();

    protected static void Quadros(int n)
    {
        for (int i = 0; i < n; i++)
            EngineLoop.Frame();
    }

    /// <summary>The stat that a bar's mask shows.</summary>
    protected static int Barra(string mask) =>
        (int)Math.Round((Achar<Transform>(mask).position.y - 52.91f) / 0.102f);
}
