/*
 * Plays the card game scene through gestures and direct frames, and checks its state, screen text
 * and save file. Most tests enter a game from the title with NoJogo and put a chosen card on the
 * table with Mostrar. A drag of 15 or -15 acts as a full right or left choice, while 5 or -5 only
 * shows a preview. Static stats on GameManager and the kept DogTag carry values between scenes;
 * NovoInicio in the base resets them to mimic a restart that must read the save.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class JogoTests : Partida
{
    /// <summary>
    /// Card IDs of a fresh deck in ascending order, since the test sorts the deck's IDs before
    /// comparing.
    /// </summary>
    static readonly int[] inicio = { 0, 10, 20, 30, 210, 310, 420, 500, 600, 700, 800 };

    [Fact]
    public void NovaPartida_MontaOBaralhoViraACartaEDaACartaZeroNoPrimeiroJogo()
    {
        Iniciar();
        Jogar("click Botao3", "click BotaoFechar");
        // As after a session in which every name came up once.
        System.Array.Fill(DogTag.Instance.nomeCount, 1);
        // Clicar adds no waiting frames, so the asserts up to the first Jogar see the game before
        // its first card is dealt: currentCard is still testCard and the clock reads 0 weeks.
        Clicar("Botao1");
        AteACena("SampleScene");
        GameManager gm = Achar<GameManager>("GameManager");
        Assert.Equal(inicio, gm.resourceManager.list.Select(c => c.cardID).OrderBy(id => id));
        Assert.Equal("0 semanas", gm.tempodeJogo.text);
        Assert.Same(gm.testCard, gm.currentCard);
        string[] nome = gm.textEmpresa.text.Split(' ');
        Assert.Contains(nome[0], gm.nameGenerator.primeiroNome);
        Assert.Contains(nome[1], gm.nameGenerator.segundoNome);
        // With every name count at 1, the name picked is on its second use: the company gets the
        // suffix II and exactly one count rises to 2.
        Assert.EndsWith(" II", gm.textEmpresa.text);
        Assert.Equal(1, DogTag.Instance.nomeCount.Count(n => n == 2));

        string tela = Jogar("wait 0");
        Assert.Equal(0, gm.currentCard.cardID);
        Assert.Contains("cardGameObject: imagem Conselho", tela);
        // The transition image must appear only in passing; once those passing lines are cut out,
        // no lasting transition line may remain.
        Assert.Contains("(de passagem) transition", tela);
        Assert.DoesNotContain("transition: imagem", tela.Replace("(de passagem) transition", ""));
        Assert.Contains("música: musica (volume 0.5)", tela);
        Assert.False(DogTag.Instance.primeirojogo);
    }

    [Fact]
    public void PartidaSalva_RestauraBaralhoEStats()
    {
        NoJogo();
        Jogar("drag cardGameObject 15");
        // NovoInicio mimics a restart, and Recursos is zeroed so that the 40 below can only come
        // from the save the choice wrote; the deck must also hold the two cards that the right
        // choice of card 0 adds.
        NovoInicio();
        GameManager.kingdomRecursos = 0;
        GameManager gm = NoJogo();
        Assert.Equal(inicio.Length + 2, gm.resourceManager.list.Count);
        Assert.Equal(40, GameManager.kingdomRecursos);
    }

    [Fact]
    public void Previa_MostraAFraseOFundoEOsIconesDoLadoEVoltaAoCentro()
    {
        NoJogo();
        // A drag of 5 only previews card 10, so Fama must still be 50 afterwards.
        Mostrar(10);
        string tela = Jogar("drag cardGameObject 5");
        Assert.Contains("(de passagem) actionQuote: \"Pode publicar\"", tela);
        Assert.Contains("(de passagem) actionBackground: imagem cor(0.1, 0.1, 0.1, 0.7)", tela);
        // On this card's right side Fama's icon is scaled by 1.41, Moral's stays at 1, and
        // Recursos shows no icon.
        Assert.Contains("(de passagem) IFama: imagem pos(-21.2, 50) escala(1.41, 1.41)", tela);
        Assert.Contains("(de passagem) IMoral: imagem pos(-7.2, 50) escala(1, 1)", tela);
        Assert.DoesNotContain("IRecursos", tela);
        Assert.Contains("cardGameObject: imagem Jornalista\n", tela);
        Assert.Equal(50, GameManager.kingdomFama);

        // Card 800's left preview has its quote but no background line.
        Mostrar(800);
        tela = Jogar("drag cardGameObject -5");
        Assert.Contains("(de passagem) actionQuote: \"Cortar gastos\"", tela);
        Assert.DoesNotContain("actionBackground", tela);
    }

    [Fact]
    public void Escolha_AplicaOsEfeitosTiraUmaCartaEContaDuasSemanas()
    {
        GameManager gm = NoJogo();
        Mostrar(10);
        // Drops from the draw pile every card whose ChainBreakR is set, so the next draw can't be
        // one of them.
        gm.resourceManager.temporario.RemoveAll(c => c.ChainBreakR != -1);
        Quadros(1);
        // A drag by hand: the cursor is held over the card at x 15 for two frames, then released.
        // Two more frames catch the bars mid-flash: Fama, which rises to 75, shows blue, and
        // Moral, which falls to 45, shows red. The wait below turns them white again.
        EngineLoop.hover = gm.cardGameObject;
        EngineLoop.mouseHeld = true;
        Input.mousePosition = new Vector3(15, 0, 0);
        Quadros(2);
        EngineLoop.mouseHeld = false;
        Quadros(2);
        Assert.Equal(new Color(0.2f, 0.4f, 0.9f, 1f), Achar<SpriteRenderer>("Fama").color);
        Assert.Equal(new Color(0.9f, 0.2f, 0.2f, 1f), Achar<SpriteRenderer>("Moral").color);

        string tela = Jogar("wait 0");
        Assert.Equal(75, GameManager.kingdomFama);
        Assert.Equal(45, GameManager.kingdomMoral);
        // mask1 shows Fama: 75 means a mask y near 52.91 + 75 × 0.102 = 60.56.
        Assert.Equal(75, Barra("mask1"));
        // The choice adds two weeks, and the played card ends in cemiterio.
        Assert.Contains("tempodeJogo: \"4 semanas\"", tela);
        Assert.Contains(gm.currentCard, gm.resourceManager.cemiterio);
        Assert.Equal(Color.white, Achar<SpriteRenderer>("Fama").color);
    }

    [Fact]
    public void Cadeia_MostraACartaEncadeadaSemContarSemana()
    {
        GameManager gm = NoJogo();
        // Left on card 0 leads to chained card 1001, which must not sit in the deck list and must
        // leave the week count at 2.
        string tela = Jogar("drag cardGameObject -15");
        Assert.Equal(1001, gm.currentCard.cardID);
        Assert.Contains("Com calma, então", tela);
        Assert.Contains("tempodeJogo: \"2 semanas\"", tela);
        Assert.DoesNotContain(gm.currentCard, gm.resourceManager.list);
    }

    [Fact]
    public void NovasCartasEQuebraDeCadeia()
    {
        GameManager gm = NoJogo();
        ResourceManager r = gm.resourceManager;
        string tela = Jogar("drag cardGameObject 15");
        // The right choice of card 0 adds 430 and 441 both to the deck and to the draw or discard
        // pile.
        foreach (int id in new[] { 430, 441 })
        {
            Assert.Contains(r.list, c => c.cardID == id);
            Assert.Contains(r.temporario.Concat(r.cemiterio), c => c.cardID == id);
        }
        Assert.Contains("(de passagem) NovasCartas: \"Novas cartas!\" imagem pos(0, -43)", tela);

        Mostrar(500);
        // The right choice of card 500 must leave card 600 out of the deck, the draw pile and the
        // discard.
        Jogar("drag cardGameObject 15");
        Assert.DoesNotContain(r.list.Concat(r.temporario).Concat(r.cemiterio), c => c.cardID == 600);
    }

    [Fact]
    public void FimDeJogo_MostraOFinalEDepoisVaiParaACenaFinal()
    {
        GameManager gm = NoJogo();
        // At Fama 15, the left choice of card 10 sets Fama to 0 and shows the ending with no music
        // line. The next drag leaves for gameOverScene, handing the name and 2 weeks over in
        // DogTag.
        GameManager.kingdomFama = 15;
        Mostrar(10);
        string tela = Jogar("drag cardGameObject -15");
        Assert.Contains("Ninguém lembra do nome", tela);
        Assert.Contains("fundoGameOver: imagem cor(0.2, 0, 0, 1", tela);
        Assert.DoesNotContain("música:", tela);
        Assert.Equal(0, GameManager.kingdomFama);

        tela = Jogar("drag cardGameObject 15");
        Assert.StartsWith("== gameOverScene ==", tela);
        Assert.Equal(gm.nomeEmpresa, DogTag.Instance.gotName);
        Assert.Equal(2, DogTag.Instance.gotRun);
    }

    [Fact]
    public void Abas_TrocamAFrenteEAOpcoesTravaACartaEFecha()
    {
        GameManager gm = NoJogo();
        string tela = Jogar("click aba1");
        // Clicking tab 1 brings it to order 15, and tab 0's line shows no order.
        Assert.Contains("aba1: imagem pos(-10, -45) ordem 15", tela);
        Assert.Contains("aba0: imagem pos(-30, -45)\n", tela);
        Assert.Contains("objAbas1_0", tela);

        tela = Jogar("click aba3");
        Assert.Contains("objetoAba4: imagem pos(26.62, 30)", tela);
        Assert.Contains("SetVolumeEfeito:", tela);
        Assert.DoesNotContain("objAbas1_0", tela);
        Card carta = gm.currentCard;
        // With options open the card is locked: a full drag leaves it at x 0 and keeps the same
        // card.
        Jogar("drag cardGameObject 15");
        Assert.Equal(0f, gm.cardGameObject.transform.position.x);
        Assert.Same(carta, gm.currentCard);

        tela = Jogar("click colider4");
        Assert.DoesNotContain("\nobjetoAba4:", tela);
        Assert.DoesNotContain("SetVolumeEfeito", tela);
        Assert.Contains("objAbas1_0", tela);
        Assert.Contains("aba0: imagem pos(-30, -45) ordem 15", tela);
        // Closing puts the first paper in front again at order 15, with the other three at 0.
        Assert.Equal(new[] { 15, 0, 0, 0 }, Achar<AbasControl>("AbasControl").textopapel.Select(t => t.sortingOrder));
        Assert.False(gm.isMenu);
    }

    [Fact]
    public void Opcoes_VolumesSalvosEVoltaATelaInicial()
    {
        NoJogo();
        Jogar("click aba3", "press SetVolumeEfeito 0.3");
        string tela = Jogar("press SetVolumeMusica 0.2");
        Assert.Contains("música: musica (volume 0.2)", tela);
        // The effect volume is kept in DogTag as 0.3, and the music volume is saved as vmusica
        // 0.2.
        Assert.Equal(0.3f, DogTag.Instance.volume);
        Assert.Contains("\"vmusica\":0.2", File.ReadAllText(Save));
        Assert.StartsWith("== tela inicial ==", Jogar("press telaIncial"));
    }

    [Fact]
    public void Depuracao_DaAsCartasEmOrdemSemTerminar()
    {
        Iniciar();
        Clicar("Botao1");
        AteACena("SampleScene");
        GameManager gm = Achar<GameManager>("GameManager");
        // Debug mode is switched on by hand and its four texts shown. Fama is set to 10 to check
        // that after the frame it reads 50 again.
        gm.debugOn = true;
        foreach (TMP_Text t in new[] { gm.debugText, gm.debugLeft, gm.debugRight, gm.debugID })
            t.gameObject.SetActive(true);
        GameManager.kingdomFama = 10;

        string tela = Jogar("wait 0");
        // In debug mode cards come from the draw pile in order: first temporario[0], then
        // temporario[1] after a choice.
        Assert.Same(gm.resourceManager.temporario[0], gm.currentCard);
        Assert.Equal(50, GameManager.kingdomFama);
        Assert.Contains("debugText: \"current card 1\"", tela);
        Assert.Contains("debugID: \"Current ID " + gm.currentCard.cardID + "\"", tela);
        Assert.Contains("debugLeft: \"chained left " + gm.currentCard.isChainedLeft + "\"", tela);
        Jogar("drag cardGameObject 15");
        Assert.Same(gm.resourceManager.temporario[1], gm.currentCard);
    }
}
