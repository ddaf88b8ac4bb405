/*
 * Exposes isMouseOver, which is true while the pointer hovers this object's collider and cleared
 * when the pointer leaves.
 */
using UnityEngine;

public class CardController : MonoBehaviour
{
    public Card card;
    private BoxCollider2D thisCard;
    public bool isMouseOver = false;

    private void Start()
    {
        thisCard = gameObject.GetComponent<BoxCollider2D>();
    }
    void OnMouseOver()
    {
        isMouseOver = true;

    }
    void OnMouseExit()
    {
        isMouseOver = false;
    }
}
