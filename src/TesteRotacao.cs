/*
 * Plays a card flip by rotating the object about Y each frame. It turns backwards from 0 until the
 * angle drops below 270, swaps in sprite 3 from ResourceManager, then turns forwards until past
 * 359 and snaps to 0. The two flags mark each half as done, so the flip runs once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TesteRotacao : MonoBehaviour
{   
    public float turnSpeed = 50f; //velocidade de giro

    public bool primeiraVirada;
    public bool segundaVirada;
    public bool fimVirada; 

    public float k;

    public ResourceManager resourceManager;

    public SpriteRenderer cartasprite;

    // Start is called before the first frame update
    void Start()
    {
        primeiraVirada = false;
        segundaVirada = false;
        fimVirada = false;
    }

    // Update is called once per frame
    void Update()
    {   
        Debug.Log(transform.rotation.eulerAngles.y);
        // eulerAngles.y reads 0 to 360, so the first negative step from 0 wraps to just under 360,
        // and later frames then pass the >= 270 test.
        if(transform.rotation.eulerAngles.y >= 270 || transform.rotation.eulerAngles.y == 0)
        {
            if(!primeiraVirada)
            {
                k = -turnSpeed * Time.deltaTime;
                transform.Rotate(0, k, 0, Space.Self);
                return;
            }
        }
        if(primeiraVirada == false)
        {
            if(transform.rotation.eulerAngles.y <= 270) 
            {
                primeiraVirada = true;
                cartasprite.sprite = resourceManager.sprite[3];
                return;
            }
        }
        if(transform.rotation.eulerAngles.y <= 359 && transform.rotation.eulerAngles.y >= 180)
        {
            if(!segundaVirada)
            {
                k = turnSpeed * Time.deltaTime;
                transform.Rotate(0, k, 0, Space.Self);
                return;
            }
        }
        if(segundaVirada == false)
        {
            // Reached once the forward turn passes 359; the angle is snapped to exactly 0.
            if(transform.rotation.eulerAngles.y <= 360) 
            {
                segundaVirada = true;
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }
}
