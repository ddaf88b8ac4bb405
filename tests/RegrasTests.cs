/*
 * Tests the game rules by setting state directly and then calling GameManager and ResourceManager
 * methods. The areas covered are which game-over card a stat at its limit produces, how the
 * discard pile (cemiterio) and the temporario pile change on a draw or a chain break, bar
 * clamping, tab layering, and a save file with an empty date. The static kingdom values and the
 * piles are shared state, so each test rebuilds them through NoJogo before changing them.
 * Game-over checks call CheckGameOver and then NewCard, and read currentCard only after the draw.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RegrasTests : Partida
{
    /// <summary>
    /// Each row sets one stat to 0 or 100 and gives the expected index into gameOver. Fama gives 0
    /// and 1, moral 2 and 3, recursos 4 and 5, equipamento 6 and 7, and legalidade at 100 gives 8.
    /// Equipamento 0 while card 441 is shown gives 9. With fama and moral both at 0 the answer is
    /// 2, so the later stat's ending wins. Values of 1, 99 and legalidade -50 give -1, meaning no
    /// ending.
    /// </summary>
    [Theory]
    [InlineData(0, 50, 50, 50, 0, 10, 0)]
    [InlineData(100, 50, 50, 50, 0, 10, 1)]
    [InlineData(50, 0, 50, 50, 0, 10, 2)]
    [InlineData(50, 100, 50, 50, 0, 10, 3)]
    [InlineData(50, 50, 0, 50, 0, 10, 4)]
    [InlineData(50, 50, 100, 50, 0, 10, 5)]
    [InlineData(50, 50, 50, 0, 0, 10, 6)]
    [InlineData(50, 50, 50, 100, 0, 10, 7)]
    [InlineData(50, 50, 50, 50, 100, 10, 8)]
    [InlineData(50, 50, 50, 0, 0, 441, 9)]
    [InlineData(0, 0, 50, 50, 0, 10, 2)]
    [InlineData(1, 99, 50, 50, -50, 10, -1)]
    public void FimDeJogo_CadaStatTemSeuFinalEOUltimoVence(int fama, int moral, int recursos, int equipamento, int legalidade, int cartaAtual, int final)
    {
        GameManager gm = NoJogo();
        Mostrar(cartaAtual);
        GameManager.kingdomFama = fama;
        GameManager.kingdomMoral = moral;
        GameManager.kingdomRecursos = recursos;
        GameManager.kingdomEquipamento = equipamento;
        GameManager.kingdomLegalidade = legalidade;
        gm.CheckGameOver(new Card(), 1);
        gm.NewCard();
        // IndexOf returns -1 when currentCard is not a game-over card, which is what the final row
        // expects.
        Assert.Equal(final, System.Array.IndexOf(gm.resourceManager.gameOver, gm.currentCard));
        // Music is playing only in the row where no ending fired.
        Assert.Equal(final == -1, gm.musicPlayer.isPlaying);
    }

    [Fact]
    public void FimDeJogo_PrevisaoUsaOLadoEscolhido()
    {
        GameManager gm = NoJogo();
        GameManager.kingdomFama = 20;
        // With fama at 20, side 1 of card 10 ends nothing but side 0 gives gameOver[0], the
        // fama-at-0 ending, so the check uses the chosen side's effects.
        gm.CheckGameOver(gm.resourceManager.cards.First(c => c.cardID == 10), 1);
        gm.NewCard();
        Assert.DoesNotContain(gm.currentCard, gm.resourceManager.gameOver);
        gm.CheckGameOver(gm.resourceManager.cards.First(c => c.cardID == 10), 0);
        gm.NewCard();
        Assert.Same(gm.resourceManager.gameOver[0], gm.currentCard);
    }

    [Fact]
    public void Pilhas_DescarteGuardaVinteEQuemQuebraCadeiaFicaNoMonte()
    {
        GameManager gm = NoJogo();
        ResourceManager r = gm.resourceManager;
        Card[] cartas = r.cards;
        r.cemiterio.Clear();
        // Twenty discards cycle through cards[1] to cards[10], with the oldest at index 0.
        r.cemiterio.AddRange(Enumerable.Range(0, 20).Select(i => cartas[1 + i % 10]));
        Card maisVelha = r.cemiterio[0];
        r.temporario.Clear();
        r.temporario.Add(cartas.First(c => c.cardID == 10));
        // Drawing keeps the discard pile at 20 and replaces card 10 in temporario with the oldest
        // discard.
        gm.NewCard();
        Assert.Equal(20, r.cemiterio.Count);
        Assert.Equal(new[] { maisVelha }, r.temporario);

        Card diretor = cartas.First(c => c.cardID == 500);
        List<Card> descarte = r.cemiterio.ToList();
        r.temporario.Clear();
        r.temporario.Add(diretor);
        // Card 500 becomes currentCard yet stays in temporario, and the discard pile is left
        // exactly as it was.
        gm.NewCard();
        Assert.Same(diretor, gm.currentCard);
        Assert.Equal(new[] { diretor }, r.temporario);
        Assert.Equal(descarte, r.cemiterio);
    }

    [Fact]
    public void Pilhas_QuebraTiraSoAUltimaDeCadaPilhaEFaixaRepetidaDuplica()
    {
        GameManager gm = NoJogo();
        ResourceManager r = gm.resourceManager;
        Card greve = r.cards.First(c => c.cardID == 600);
        foreach (List<Card> pilha in new[] { r.list, r.temporario, r.cemiterio })
        {
            pilha.Clear();
            // Each pile holds the shared greve instance followed by a separate card that also has
            // id 600.
            pilha.AddRange(new[] { greve, new Card { cardID = 600 } });
        }
        // Only the last card of each pile is removed, so the first greve survives in all three.
        gm.ChainManagerR(r.cards.First(c => c.cardID == 500));
        Assert.Equal(new[] { greve }, r.list);
        Assert.Equal(new[] { greve }, r.temporario);
        Assert.Equal(new[] { greve }, r.cemiterio);

        Card conselho = r.cards.First(c => c.cardID == 0);
        // After two right choices and one left choice on card 0, the list holds two 441 cards and
        // temporario two 430 cards, so repeats are not merged.
        gm.ChainManagerR(conselho);
        gm.ChainManagerR(conselho);
        gm.ChainManagerL(conselho);
        Assert.Equal(2, r.list.Count(c => c.cardID == 441));
        Assert.Equal(2, r.temporario.Count(c => c.cardID == 430));
    }

    [Fact]
    public void Barras_FicamEntreZeroECemELegalidadeMudaNaHora()
    {
        GameManager gm = NoJogo();
        GameManager.kingdomFama = 90;
        GameManager.kingdomMoral = 10;
        Quadros(1);
        Card fornecedor = Mostrar(30);
        // Legalidade reads 30 straight after KFacress and KMacress are set, while recursos is
        // still 50 until a frame runs.
        fornecedor.Right();
        GameManager.KFacress = 30;
        GameManager.KMacress = -30;
        Assert.Equal(30, GameManager.kingdomLegalidade);
        Assert.Equal(50, GameManager.kingdomRecursos);
        // After one wait, fama 90 clamps to 100, moral 10 clamps to 0, recursos reaches 70, and
        // every pending acress value is used up.
        Jogar("wait 0");
        Assert.Equal(100, GameManager.kingdomFama);
        Assert.Equal(0, GameManager.kingdomMoral);
        Assert.Equal(70, GameManager.kingdomRecursos);
        Assert.Equal(0, GameManager.KFacress + GameManager.KMacress + GameManager.KRacress);
        // The bar masks show the same clamped values as the stats.
        Assert.Equal(100, Barra("mask1"));
        Assert.Equal(0, Barra("mask2"));
        Assert.Equal(70, Barra("mask3"));
    }

    [Fact]
    public void Abas_SoUmaFicaNaFrenteEAZeroEscondeAsOutras()
    {
        NoJogo();
        // After clicking aba2, aba1 and then aba0, only aba0 stays at sortingOrder 15, for both
        // the tab and its paper text, and no objAbas2_ objects are drawn.
        Jogar("click aba2", "click aba1");
        string tela = Jogar("click aba0");
        AbasControl abas = Achar<AbasControl>("AbasControl");
        Assert.Equal(new[] { 15, 0, 0, 0 }, abas.aba.Select(a => a.sortingOrder));
        Assert.Equal(new[] { 15, 0, 0, 0 }, abas.textopapel.Select(t => t.sortingOrder));
        Assert.Equal(0, abas.naFrente);
        Assert.Contains("objAbas1_7", tela);
        Assert.DoesNotContain("objAbas2_", tela);
    }

    [Fact]
    public void Save_DataVaziaNaoCarregaNada()
    {
        Directory.CreateDirectory(pasta);
        // A save whose date field is empty is not loaded, so its Fama of 99 is ignored and Fama
        // stays 0.
        File.WriteAllText(Save, "{\"date\":\"\",\"Fama\":99,\"topRuns\":[1,2,3],\"nomeRuns\":[\"a\",\"b\",\"c\"],\"cardList\":[]}");
        Iniciar();
        Assert.False(DogTag.Instance.isLoaded);
        Assert.Equal(0, DogTag.Instance.Fama);
    }
}
