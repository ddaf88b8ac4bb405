/*
 * Data asset, creatable from Unity's Create menu, holding one character sheet: an ID, name,
 * portrait and text fields.
 */
using UnityEngine;

[CreateAssetMenu()]
public class Fichasdepersonagem : ScriptableObject
{
    public int FichaID;
    public string FichaNome;
    public CardSprite FichaFoto;
    public string Físico;
    public string Habilidade;
    public string Mental;
    public string Social;
    public string Idade;
    public string Arquétipos;
    public string Poderes;
    public string Ocupação;
    public string Biografia;
}
