using UnityEngine;

/// <summary>
/// Tracks whether the cursor is over this object's collider. Other scripts read this flag and also
/// clear it themselves.
/// </summary>
public class MenuInferior : MonoBehaviour
{
    //Variável do collider do menu
    private BoxCollider2D thisMenu;
    //Verifica se o mouse está sobre o menu
    public bool isMouseOver;


    void Start()
    {
        thisMenu = gameObject.GetComponent<BoxCollider2D>();
    }
    //Verifica se o mouse está sobre o menu
    void OnMouseOver()
    {
        isMouseOver = true;
    }
    void OnMouseExit()
    {
        isMouseOver = false;
    }
}
