/*
 * Checks the game-over scene, reached from a title start by filling the kept DogTag with a
 * finished run and loading the scene directly. The helper Fim plants a run and a three-entry
 * record table of 20, 10 and 4 weeks, so each test reads the screen text that one frame produces.
 * The tests cover how a run enters the table, the bankruptcy count and the save written on the way
 * back. They also call NewRecord on the manager itself to see where a result lands among five
 * slots.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameOverTests : Partida
{
    /// <summary>
    /// Starts at the title, writes into DogTag a finished run of the given weeks under a company
    /// name and a record table of 20, 10 and 4 weeks, loads the game-over scene and returns the
    /// screen after one frame.
    /// </summary>
    string Fim(int semanas)
    {
        Iniciar();
        DogTag tag = DogTag.Instance;
        tag.gotName = "Grupo Aurora";
        tag.gotRun = semanas;
        tag.topRuns = new[] { 20, 10, 4 };
        tag.nomeRuns = new[] { "Companhia Silva", "Grupo Estrela", "Tecelagem Horizonte" };
        SceneManager.LoadScene("gameOverScene");
        return Jogar("wait 0");
    }

    [Fact]
    public void Resultado_ContaAsSemanasSomaAFalenciaEEntraNosRecordes()
    {
        string tela = Fim(12);
        Assert.Contains("EmpresaAtual: \"Grupo Aurora\"", tela);
        Assert.Contains("SemanasCount: \"12 semanas\"", tela);
        // One bankruptcy is counted for the run just ended.
        Assert.Contains("empresasfalidasText: \"Empresas falidas: 1\"", tela);
        Assert.Contains("Recorde1: \"Companhia Silva\"", tela);
        // 12 weeks falls between 20 and 10, so the run takes second place, 10 moves to third and 4
        // drops out.
        Assert.Contains("Recorde2: \"Grupo Aurora\"", tela);
        Assert.Contains("semanasRecorde2: \"12 semanas\"", tela);
        Assert.Contains("Recorde3: \"Grupo Estrela\"", tela);
        Assert.Contains("semanasRecorde3: \"10 semanas\"", tela);
        Assert.Contains("NovoRecordeObj: \"Novo recorde!\"", tela);
        // Moral and Fama, left at 50 by NovoInicio, are expected unchanged, and Fama must already
        // be in the save file.
        Assert.Equal(50, DogTag.Instance.Moral);
        Assert.Contains("\"Fama\":50", File.ReadAllText(Save));
    }

    [Fact]
    public void ForaDosRecordes_NaoMostraNovoRecorde()
    {
        // 2 weeks is under the third record of 4, so no new-record line appears and the old third
        // name stays.
        string tela = Fim(2);
        Assert.DoesNotContain("NovoRecordeObj", tela);
        Assert.Contains("Recorde3: \"Tecelagem Horizonte\"", tela);
    }

    [Fact]
    public void Voltar_SalvaFalenciasERecordesEVoltaAoJogo()
    {
        Fim(12);
        // Going back loads SampleScene, saves the count of 1 and the updated table, and the new
        // game starts with Fama at 50.
        string tela = Jogar("press Voltaraojogo");
        Assert.StartsWith("== SampleScene ==", tela);
        string salvo = File.ReadAllText(Save);
        Assert.Contains("\"empresasFalidas\":1", salvo);
        Assert.Contains("\"topRuns\":[20,12,10]", salvo);
        Assert.Contains("\"nomeRuns\":[\"Companhia Silva\",\"Grupo Aurora\",\"Grupo Estrela\"]", salvo);
        Assert.Equal(50, GameManager.kingdomFama);
    }

    [Theory]
    [InlineData(25, new[] { 25, 20, 10 }, "Nova")]
    [InlineData(20, new[] { 20, 20, 10 }, "Nova")]
    [InlineData(15, new[] { 20, 15, 10 }, "A")]
    [InlineData(7, new[] { 20, 10, 7 }, "A")]
    public void NovoRecorde_EntraNoLugarEEmpurraOsDeBaixo(int semanas, int[] esperado, string primeiro)
    {
        // Fim(0) only loads the scene to reach its GameOverManager; the test then replaces the
        // manager's tables.
        Fim(0);
        GameOverManager fim = Achar<GameOverManager>("GameOverManager");
        // Five slots are planted, three filled; only the first three are compared.
        fim.topRuns = new[] { 20, 10, 5, 0, 0 };
        fim.nomesTopRecord = new[] { "A", "B", "C", "", "" };
        fim.NewRecord(semanas, "Nova");
        Assert.Equal(esperado, fim.topRuns[..3]);
        Assert.Equal(primeiro, fim.nomesTopRecord[0]);
        Assert.True(fim.isnewRecord);
        // 4 is below the third entry left by every case above (10 or 7), so it must clear the
        // flag.
        fim.NewRecord(4, "Outra");
        Assert.False(fim.isnewRecord);
    }
}
