/// <summary>
/// Portrait of a card. The value is the index of its sprite in ResourceManager.sprite, so the order
/// here must match that array.
/// </summary>
public enum CardSprite
{
    Verso,
    Conselho,
    Jornalista,
    Sindicato,
    Fornecedor,
    Engenheiro,
    Advogado,
    Diretor,
    Falencia
}
