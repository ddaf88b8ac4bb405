/*
 * Tests the title screen ("tela inicial") through its play button, credits, effects panel,
 * progress reset and quit button, together with the save file on disk. Input goes through Jogar
 * command strings such as click, press, drag and wait. The results are read from DogTag.Instance,
 * the active scene, the audio sources and the rendered screen text. DogTag outlives scene changes
 * and writes the Save file, so some tests enter SampleScene, return to the title and start again
 * to check what a later start loads.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TelaInicialTests : Partida
{
    [Fact]
    public void Jogar_TocaSalvaEscureceECarregaOJogoMeioSegundoDepois()
    {
        Iniciar();
        Clicar("Botao1");
        // After 27 frames the title scene is still active, the fade sprite is over half opaque,
        // paperFlip has played and the save has a non-empty date. Two more frames load
        // SampleScene.
        Quadros(27);
        Assert.Equal("tela inicial", SceneManager.GetActiveScene().name);
        Assert.True(Achar<SpriteRenderer>("fundoTransition").color.a > 0.5f);
        Assert.Contains("paperFlip", Achar<AudioSource>("audioSource").oneShots[0].clip.name);
        Assert.DoesNotContain("\"date\":\"\"", File.ReadAllText(Save));
        Quadros(2);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Creditos_AbremEFechamSemAbrirEFecharNoMesmoClique()
    {
        Iniciar();
        // Opening the credits hides Botao1 and Botao3, and BotaoFechar brings them back, so a
        // single click does not open and close the panel at once.
        string aberta = Jogar("click Botao3");
        Assert.Contains("textoCreditos: \"Créditos", aberta);
        Assert.Contains("disclaimer:", aberta);
        Assert.Contains("fundoCreditos:", aberta);
        Assert.Contains("BotaoFechar:", aberta);
        Assert.DoesNotContain("Botao1:", aberta);
        Assert.DoesNotContain("Botao3:", aberta);

        string fechada = Jogar("click BotaoFechar");
        Assert.DoesNotContain("textoCreditos:", fechada);
        Assert.DoesNotContain("fundoCreditos:", fechada);
        Assert.DoesNotContain("BotaoFechar:", fechada);
        Assert.Contains("Botao3:", fechada);
    }

    [Fact]
    public void Efeitos_DeslizantesMudamVolumesComLimitesESalvam()
    {
        Iniciar();
        string painel = Jogar("click Botao2");
        Assert.Contains("impactSlider1:", painel);
        Assert.Contains("impactSlider2:", painel);
        Assert.Contains("resetButton:", painel);

        // Dragging the first handle to x 10 sets volume to 0.7 and places the fill at x -15, 25 to
        // the left of the handle. The value is saved straight away.
        string tela = Jogar("drag impactCheckSlider1 10");
        Assert.Equal(0.7f, DogTag.Instance.volume, 4);
        Assert.Contains("impactSlider1: imagem pos(10, 12)", tela);
        Assert.Contains("impactCheckSlider1: imagem pos(10, 12)", tela);
        Assert.Contains("FillSlider1: imagem pos(-15, 12)", tela);
        Assert.Contains("\"volume\":0.7", File.ReadAllText(Save));

        // A drag of -40 stops at x -25, which gives vmusica 0 and sets audioSource2's volume to 0
        // as well.
        tela = Jogar("drag impactCheckSlider2 -40");
        Assert.Equal(0f, DogTag.Instance.vmusica, 4);
        Assert.Equal(0f, Achar<AudioSource>("audioSource2").volume, 4);
        Assert.Contains("impactSlider2: imagem pos(-25, -8)", tela);

        tela = Jogar("click BotaoFechar");
        Assert.DoesNotContain("impactSlider1:", tela);
        Assert.Contains("Botao1:", tela);
        // Closing the panel brings back the title buttons, and vmusica 0 is in the save file.
        Assert.Contains("\"vmusica\":0,", File.ReadAllText(Save));
    }

    [Fact]
    public void ApagarProgresso_VoltaAosValoresIniciaisESalva()
    {
        Iniciar();
        DogTag tag = DogTag.Instance;
        tag.topRuns[0] = 30;
        tag.nomeRuns[0] = "Grupo Aurora";
        tag.empresasFalidas = 4;
        tag.Fama = 90;
        tag.Legalidade = 70;
        tag.cardList.Add(new Card());
        tag.volume = 0.1f;
        tag.primeirojogo = false;

        // The panel's reset restores the starting values (Fama 50, Legalidade 0, volume 0.5, empty
        // runs and deck, primeirojogo true) and writes them to the save.
        Jogar("click Botao2", "press resetButton");

        Assert.Equal(new[] { 0, 0, 0 }, tag.topRuns);
        Assert.Equal(new[] { "", "", "" }, tag.nomeRuns);
        Assert.Equal(0, tag.empresasFalidas);
        Assert.Equal(50, tag.Fama);
        Assert.Equal(0, tag.Legalidade);
        Assert.Empty(tag.cardList);
        Assert.Equal(0.5f, tag.volume);
        Assert.True(tag.primeirojogo);
        Assert.False(tag.isLoaded);
        string salvo = File.ReadAllText(Save);
        Assert.Contains("\"Fama\":50", salvo);
        Assert.Contains("\"cardList\":[]", salvo);
        Assert.Contains("\"primeirojogo\":true", salvo);
    }

    [Fact]
    public void SaveSemBaralho_NovaPartidaComecaAos50EApagarTocaNoVolumeSalvo()
    {
        Iniciar();
        // A drag of -10 gives volume 0.3. Quitting from the title saves no deck, so the next game
        // starts at card 0 with all four bars at 50.
        Jogar("click Botao2", "drag impactCheckSlider1 -10", "press fecharjogo");

        NovoInicio();
        GameManager gm = NoJogo();
        Assert.Equal(0, gm.currentCard.cardID);
        Assert.Equal(new[] { 50, 50, 50, 50 }, new[] { "mask1", "mask2", "mask3", "mask4" }.Select(Barra));

        Jogar("drag cardGameObject 15", "click aba3", "press telaIncial", "click Botao2");
        // The reset sound plays at the saved volume of 0.3, and afterwards a new game again starts
        // at card 0 with every bar at 50.
        Assert.Contains("som: paperFlip (volume 0.3)", Jogar("press resetButton"));
        Jogar("click BotaoFechar", "click Botao1");
        gm = Achar<GameManager>("GameManager");
        Assert.Equal(0, gm.currentCard.cardID);
        Assert.Equal(new[] { 50, 50, 50, 50 }, new[] { "mask1", "mask2", "mask3", "mask4" }.Select(Barra));
    }

    [Fact]
    public void Sair_TocaEFechaOJogo()
    {
        Iniciar();
        string tela = Jogar("press fecharjogo");
        // Quitting sets EngineLoop.quit, plays paperFlip, and the screen text ends with the
        // closing note.
        Assert.True(EngineLoop.quit);
        Assert.Contains("som: paperFlip", tela);
        Assert.EndsWith("(o jogo foi fechado)", tela);
    }

    [Fact]
    public void ArquivoDeSave_PadraoNoPrimeiroInicioCarregadoNoSeguinte()
    {
        Iniciar();
        // The first start writes a default save with an empty date, so nothing is loaded and
        // primeirojogo stays true.
        Assert.Contains("\"date\":\"\"", File.ReadAllText(Save));
        Assert.False(DogTag.Instance.isLoaded);
        Assert.True(DogTag.Instance.primeirojogo);

        GameManager gm = NoJogo();
        Jogar("drag cardGameObject 15");
        int cartas = gm.resourceManager.list.Count;
        // One card choice is played and music volume is set to 0.25 before returning to the title.
        Jogar("click aba3", "press SetVolumeMusica 0.25", "press telaIncial");
        // A second DogTag in a later scene destroys itself.
        Assert.Single(EngineLoop.Objects, o => o.name == "DogTag");

        NovoInicio();
        Iniciar();
        DogTag tag = DogTag.Instance;
        Assert.True(tag.isLoaded);
        // The second start loads the file, giving recursos 40, equipamento 60, the saved deck
        // size, vmusica 0.25 and primeirojogo false.
        Assert.Equal(40, tag.Recursos);
        Assert.Equal(60, tag.Equipamento);
        Assert.Equal(cartas, tag.cardList.Count);
        Assert.Equal(0.25f, tag.vmusica);
        Assert.False(tag.primeirojogo);

        // ResetSave writes Fama 0, which differs from the panel reset's 50, along with
        // primeirojogo true and volume 0.5.
        tag.ResetSave();
        Assert.Contains("\"Fama\":0", File.ReadAllText(Save));
        Assert.Contains("\"primeirojogo\":true", File.ReadAllText(Save));
        Assert.Contains("\"volume\":0.5", File.ReadAllText(Save));

        // A second reset after more play gives the same defaults.
        tag.cardList.Add(new Card());
        Jogar("click Botao1");
        tag.ResetSave();
        Assert.Empty(tag.cardList);
        // The second ResetSave empties cardList and clears every nomeCount entry.
        Assert.Equal(0, tag.nomeCount.Sum());
    }
}
