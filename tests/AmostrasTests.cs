/*
 * Drives three sample scenes through the shared test base and checks what they show. The turning
 * sprite must change its image past 270 degrees and come back to zero, also when one step jumps
 * past 360. The two dropdowns must be reported after the button, or an error given without a
 * choice. An input field's validator must keep only the digits of the typed text.
 */
using UnityEngine;
using Xunit;

public class AmostrasTests : Partida
{
    [Fact]
    public void TesteRotacao_VoltaAte270TrocaOSpriteEVoltaAZero()
    {
        EngineLoop.Load("TesteRotacao");
        Transform giro = Achar<Transform>("TesteRotacao");
        SpriteRenderer sprite = Achar<SpriteRenderer>("TesteRotacao");
        // After 100 frames the turn is expected between 270 and 300 degrees, with the back image
        // showing.
        Quadros(100);
        Assert.InRange(giro.eulerAngles.y, 270f, 300f);
        Assert.Equal("Verso", sprite.sprite.name);
        // Up to 20 single frames until the image changes, so the check doesn't hang on the exact
        // frame of the swap.
        for (int n = 0; n < 20 && sprite.sprite.name == "Verso"; n++)
            Quadros(1);
        Assert.Equal("Sindicato", sprite.sprite.name);
        // The front image returns with the angle at or below 270, and one more frame must bring it
        // back to zero.
        Assert.True(giro.eulerAngles.y <= 270f);
        string tela = Jogar("wait 0");
        Assert.Equal(Vector3.zero, giro.eulerAngles);
        Assert.Contains("TesteRotacao: imagem Sindicato\n", tela + "\n");

        // Three times the turn speed, as at a third of the frame rate: the last step passes 360.
        EngineLoop.Load("TesteRotacao");
        Achar<TesteRotacao>("TesteRotacao").turnSpeed = 150f;
        Quadros(120);
        Assert.True(Achar<TesteRotacao>("TesteRotacao").segundaVirada);
        Assert.Equal(Vector3.zero, Achar<Transform>("TesteRotacao").eulerAngles);
    }

    [Fact]
    public void DropdownSample_MostraOsValoresOuPedeUmaEscolha()
    {
        Iniciar("DropdownSample");
        // Without a choice the button reports an error; with options 2 and 1 picked it lists both
        // values.
        Assert.Contains("text: \"Error: Please make a selection\"", Jogar("press OnButtonClick"));
        string tela = Jogar("press dropdownWithPlaceholder 2", "press dropdownWithoutPlaceholder 1", "press OnButtonClick");
        Assert.Contains("text: \"Selected values: / 1 - 2\"", tela);
    }

    [Fact]
    public void DigitValidator_GuardaSoOsDigitos()
    {
        Iniciar("TMP_DigitValidator");
        // Typing a1b2 must leave only 12 in the field.
        Assert.Contains("inputField: campo \"12\"", Jogar("type inputField a1b2"));
    }
}
