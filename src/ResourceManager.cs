using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data holder. The arrays are filled in the inspector and the three lists start empty. Other
/// scripts read and change them.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    //Armazenador de Sprites
    public Sprite[] sprite;
    
    //Armazenador de Cartas
    public Card[] cards;
    
    //Armazenador de cards em cadeia
    public Card[] chain;
    
    //Armazenador de Cards de gameOver
    public Card[] gameOver;
    
    //Armazenador de Cartas
    public List<Card> list = new List<Card>();

    //Armazenador das cartas mortas que podem voltar
    public List<Card> cemiterio = new List<Card>();

    
    //Armazenador Temporario de carta para tratar Beckpack
    public List<Card> temporario = new List<Card>();
}
