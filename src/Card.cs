using UnityEngine;

/// <summary>
/// One card of the deck, made as an asset file. Chain, break and add fields use -1 for "none".
/// Left() and Right() apply that side's effects: the four bar stats become pending deltas that
/// interfaceManager animates and stores, and legality, which has no bar, changes at once.
/// </summary>
[CreateAssetMenu()]
public class Card : ScriptableObject
{
    public int cardID;
    public string cardName = "";
    public CardSprite sprite;
    public string dialogue = "";
    public string leftQuote = "";
    public string rightQuote = "";
    public string GreatText = "";

    //Cartas em cadeia
    public int isChainedLeft = -1;
    public int isChainedRight = -1;
    public int ChainBreakL = -1;
    public int ChainBreakR = -1;

    //Faixas de cartas novas
    public int AddLfrom = -1;
    public int AddLto = -1;
    public int AddRfrom = -1;
    public int AddRto = -1;

    //Efeitos de cada lado
    public int kFamaLeft;
    public int kFamaRight;
    public int kMoralLeft;
    public int kMoralRight;
    public int kRecursosLeft;
    public int kRecursosRight;
    public int kEquipamentoLeft;
    public int kEquipamentoRight;
    public int kLegalidadeLeft;
    public int kLegalidadeRight;

    public void Left()
    {
        GameManager.KFacress += kFamaLeft;
        GameManager.KMacress += kMoralLeft;
        GameManager.KRacress += kRecursosLeft;
        GameManager.KEacress += kEquipamentoLeft;
        GameManager.kingdomLegalidade += kLegalidadeLeft;
    }

    public void Right()
    {
        GameManager.KFacress += kFamaRight;
        GameManager.KMacress += kMoralRight;
        GameManager.KRacress += kRecursosRight;
        GameManager.KEacress += kEquipamentoRight;
        GameManager.kingdomLegalidade += kLegalidadeRight;
    }
}
