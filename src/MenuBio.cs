using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Holds the game manager and the character sheets. It has no behaviour of its own.
/// </summary>
public class MenuBio : MonoBehaviour
{
    public GameManager gamemanager;
    
    public Fichasdepersonagem[] fichas;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    


}
