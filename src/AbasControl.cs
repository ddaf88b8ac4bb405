/*
 * Drives a four-tab paper menu. Clicking a tab's hotspot raises that tab's five renderers by 15
 * sorting orders, lowers the tab in front by 15, and records the new front tab in naFrente. Tabs 0
 * and 3 also show their own row of objGeral and hide every other row, while tabs 1 and 2 change
 * draw order only. Tab 3 opens the menu on GameManager and slides objetoAba4 up; two close
 * hotspots slide it down, and after 0.2 seconds primeiraAba brings tab 0 back to the front and
 * closes the menu. colider needs at least six entries and each renderer array needs four.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AbasControl : MonoBehaviour
{
    public GameManager gamemanager;
    /// <summary>
    /// One row per tab, filled in Start from objAbas1 to objAbas4. Columns past an array's length
    /// stay null, which is why the hiding loops check for null, and an array longer than 8 throws
    /// in Start.
    /// </summary>
    public GameObject[,] objGeral = new GameObject[4,8];
    public GameObject objAba;
    /// <summary>
    /// Index of the tab in front. It is also used to pick the renderers to lower, so it must stay
    /// between 0 and 3.
    /// </summary>
    public int naFrente;
    
    public MenuInferior[] colider;
    public SpriteRenderer[] aba;
    public SpriteRenderer[] sombra;
    public SpriteRenderer[] papel;
    public MeshRenderer[] textotag;
    public MeshRenderer[] textopapel;
    public GameObject[] objAbas1;
    public GameObject[] objAbas2;
    public GameObject[] objAbas3;
    public GameObject[] objAbas4;
    public GameObject objetoAba4;
    int skip = 0;
    int k, i;
    /// <summary>
    /// Picks objetoAba4's target each frame: true aims at y 30 and false at y -56.25, both at x
    /// 26.6221.
    /// </summary>
    bool varmoveUP;
    public AudioSource audioSource;
    public AudioClip paperFlip;


    /// <summary>
    /// Start fills objGeral and marks tab 0 as the front tab. It sets no sorting orders, so the
    /// scene's starting orders decide which tab draws on top.
    /// </summary>
    void Start()
    {

        for(i=0; i<objAbas1.Length; i++)
        {
            objGeral[0, i] = objAbas1[i];
        }
        for (i = 0; i < objAbas2.Length; i++)
        {
            objGeral[1, i] = objAbas2[i];
        }
        for (i = 0; i < objAbas3.Length; i++)
        {
            objGeral[2, i] = objAbas3[i];
        }
        for (i = 0; i < objAbas4.Length; i++)
        {
            objGeral[3, i] = objAbas4[i];
        }




        naFrente = 0;

    }

    // Update is called once per frame
    void Update()
    {

        // For tab 0, the tab is raised, row 0 is shown, the old front tab is lowered, and rows 1
        // to 3 are hidden. For example, if tab 0 sits at 5 and tab 2 at 20, they become 20 and 5.
        if (Input.GetMouseButtonDown(0) && colider[0].isMouseOver && naFrente != 0)
        {
            aba[0].sortingOrder += 15;
            sombra[0].sortingOrder += 15;
            textotag[0].sortingOrder += 15;
            textopapel[0].sortingOrder += 15;
            papel[0].sortingOrder += 15;

            for (i = 0; i < objAbas1.Length; i++)
            {
                objGeral[0,i].SetActive(true);
            }

            skip = 0;
            aba[naFrente].sortingOrder += -15;
            papel[naFrente].sortingOrder += -15;
            sombra[naFrente].sortingOrder += -15;
            textotag[naFrente].sortingOrder += -15;
            textopapel[naFrente].sortingOrder += -15;



            for (i = 0; i < 4; i++)
            {
                if(i != skip)
                {
                    for (k = 0; k < objGeral.GetLength(1); k++)
                    {
                        if (objGeral[i, k] != null)
                            objGeral[i, k].SetActive(false);
                    }
                }
                
            }
            naFrente = 0;

            Debug.Log(naFrente);
            

        }


        // Tabs 1 and 2 only swap draw order, so rows shown by an earlier tab 0 or 3 click stay
        // visible.
        if (Input.GetMouseButtonDown(0) && colider[1].isMouseOver && naFrente != 1)
        {

            aba[1].sortingOrder += 15;
            sombra[1].sortingOrder += 15;
            textotag[1].sortingOrder += 15;
            textopapel[1].sortingOrder += 15;
            papel[1].sortingOrder += 15;

            aba[naFrente].sortingOrder += -15;
            papel[naFrente].sortingOrder += -15;
            sombra[naFrente].sortingOrder += -15;
            textotag[naFrente].sortingOrder += -15;
            textopapel[naFrente].sortingOrder += -15;

            naFrente = 1;
            Debug.Log(naFrente);

        }

        if (Input.GetMouseButtonDown(0) && colider[2].isMouseOver && naFrente != 2)
        {
            aba[2].sortingOrder += 15;
            sombra[2].sortingOrder += 15;
            textotag[2].sortingOrder += 15;
            textopapel[2].sortingOrder += 15;
            papel[2].sortingOrder += 15;





            aba[naFrente].sortingOrder += -15;
            papel[naFrente].sortingOrder += -15;
            sombra[naFrente].sortingOrder += -15;
            textotag[naFrente].sortingOrder += -15;
            textopapel[naFrente].sortingOrder += -15;


            naFrente = 2;
            Debug.Log(naFrente);

        }

        // Tab 3 also sets isMenu, recenters the card horizontally at its default height, and
        // starts objetoAba4 sliding up.
        if (Input.GetMouseButtonDown(0) && colider[3].isMouseOver && naFrente != 3)
        {
            gamemanager.isMenu = true;
            gamemanager.cardGameObject.transform.position = new Vector3(0, gamemanager.defaultPositionCard.y, 0);



            aba[3].sortingOrder += 15;
            sombra[3].sortingOrder += 15;
            textotag[3].sortingOrder += 15;
            textopapel[3].sortingOrder += 15;
            papel[3].sortingOrder += 15;

            skip = 3;

            for (i = 0; i < objAbas4.Length; i++)
            {
                objGeral[3, i].SetActive(true);
            }

            aba[naFrente].sortingOrder += -15;
            papel[naFrente].sortingOrder += -15;
            sombra[naFrente].sortingOrder += -15;
            textotag[naFrente].sortingOrder += -15;
            textopapel[naFrente].sortingOrder += -15;

            




            naFrente = 3;



            varmoveUP = true;

            for(i =0; i < 4; i++){
                k = 0;
                if(i != skip)
                {
                    for (k = 0; k < objGeral.GetLength(1); k++)
                    {
                        if (objGeral[i, k] != null)
                            objGeral[i, k].SetActive(false);
                    }
                }
            }
            Debug.Log(naFrente);

        }

        // This block runs in the same frame as the one above, because naFrente is already 3 by
        // then. So opening tab 3 also clears the main card's hover flag.
        if (Input.GetMouseButtonDown(0) && colider[3].isMouseOver && naFrente == 3)
        {
            varmoveUP = true;
            gamemanager.isMenu = true;
            gamemanager.mainCardController.isMouseOver = false;
        }

        // colider[4] and colider[5] are handled the same way: the panel starts sliding down at
        // once, the flip sound plays at the game's volume, and tab 0 is restored 0.2 seconds
        // later.
        if (Input.GetMouseButtonDown(0) && colider[4].isMouseOver)
        {
            varmoveUP = false;


            gamemanager.mainCardController.isMouseOver = false;
            audioSource.PlayOneShot(paperFlip, gamemanager.getSound);
            StartCoroutine(primeiraAba(0.2f));
        }

        // MoveTowards moves at most fMovingSpeed / 4 units per frame and stops exactly on the
        // target. It does not use Time.deltaTime, so the speed follows the frame rate.
        if (varmoveUP == true)
        {
            objetoAba4.transform.position = Vector2.MoveTowards(objetoAba4.transform.position, new Vector2(26.6221f, 30f), gamemanager.fMovingSpeed / 4);
            
        }else
        {
            objetoAba4.transform.position = Vector2.MoveTowards(objetoAba4.transform.position, new Vector2(26.6221f, -56.25f), gamemanager.fMovingSpeed / 4);
        }


        if (Input.GetMouseButtonDown(0) && colider[5].isMouseOver)
        {
            varmoveUP = false;
            gamemanager.mainCardController.isMouseOver = false;
            audioSource.PlayOneShot(paperFlip, gamemanager.getSound);
            StartCoroutine(primeiraAba(0.2f));
            
        }


    }

    /// <summary>
    /// The coroutine repeats the tab 0 click, then recenters the card and closes the menu. If tab 0
    /// is already in front, its orders gain 15 and lose 15, a net change of zero.
    /// </summary>
    IEnumerator primeiraAba(float secs)
    {
        yield return new WaitForSeconds(secs);
        aba[0].sortingOrder += 15;
        sombra[0].sortingOrder += 15;
        textotag[0].sortingOrder += 15;
        textopapel[0].sortingOrder += 15;
        papel[0].sortingOrder += 15;

        for (i = 0; i < objAbas1.Length; i++)
        {
            objGeral[0, i].SetActive(true);
        }

        skip = 0;
        aba[naFrente].sortingOrder += -15;
        papel[naFrente].sortingOrder += -15;
        sombra[naFrente].sortingOrder += -15;
        textotag[naFrente].sortingOrder += -15;
        textopapel[naFrente].sortingOrder += -15;



        for (i = 0; i < 4; i++)
        {
            if (i != skip)
            {
                for (k = 0; k < objGeral.GetLength(1); k++)
                {
                    if (objGeral[i, k] != null)
                        objGeral[i, k].SetActive(false);
                }
            }

        }
        naFrente = 0;

        Debug.Log(naFrente);
        gamemanager.mainCardController.isMouseOver = false;
        gamemanager.cardGameObject.transform.position = new Vector3(0, gamemanager.defaultPositionCard.y, 0);
        gamemanager.isMenu = false;
    }
}
