/*
 * Draws four stat bars and their preview icons from static GameManager values. For each stat, a
 * nonzero pending change (KFacress, KMacress, KRacress, KEacress) sets a target of stored value
 * plus change, clamped to 0..100. The bar and icon are tinted Blue for gains or Red for losses,
 * and the bar's mask slides toward the target; on arrival the value is written back and the change
 * cleared. With nothing pending, the mask sits at the stored value in White. While the card is
 * dragged past fSideMargin, each icon is scaled by that side's effect on its stat.
 */
using TMPro;
using UnityEngine;
public class interfaceManager : MonoBehaviour
{
    public GameManager gameManager;
    public GameObject card;

    public SpriteRenderer Fama;
    public GameObject mask1;
    /// <summary>
    /// World units per stat point: 0 puts a mask at Y 52.91 and 100 at 52.91 + 10.2 = 63.11.
    /// </summary>
    private float n = 0.102f;
    
    public SpriteRenderer Moral;
    public GameObject mask2;
    
    public SpriteRenderer Recursos;
    public GameObject mask3;
    
    public SpriteRenderer Equipamento;
    public GameObject mask4;

    /// <summary>
    /// Preview icons, tinted with their bars and scaled from the current card's effects while it is
    /// dragged to a side.
    /// </summary>
    public SpriteRenderer IFama;
    public SpriteRenderer IMoral;
    public SpriteRenderer IRecursos;
    public SpriteRenderer IEquipamento;

    /// <summary>
    /// Target mask position, recomputed each frame while a change is pending.
    /// </summary>
    public Vector3 vFama;
    private float tempFama;
    public Vector3 vMoral;
    private float tempMoral;
    public Vector3 vRecursos;
    private float tempRecursos;
    public Vector3 vEquipamento;
    private float tempEquipamento;

    public Color Red;
    public Color Blue;
    public Color White;
    public float TestF;

    // Update is called once per frame
    void Update()
    {
        //Fama
        if(GameManager.KFacress > 0)
        {
            // Pending gain plus stored value, clamped to 0..100; e.g. 95 + 10 gives 105, which is
            // held at 100.
            tempFama = GameManager.KFacress + GameManager.kingdomFama; 
            if(tempFama > 100)
            {
                tempFama = 100;
            }else if(tempFama < 0)
            {
                tempFama = 0;
            }
            // X is fixed per stat (-21.2, -7.2, 6.8, 20.8) and only Y encodes the value, e.g. 50
            // gives 52.91 + 5.1 = 58.01.
            vFama = new Vector3(-21.2f, 52.91f + tempFama * n , 40f);
            IFama.color = Blue;
            Fama.color = Blue;
            // Moves at most fMovingSpeed/500 units per frame, not scaled by deltaTime, so the bar
            // animates over several frames.
            mask1.transform.position = Vector3.MoveTowards(mask1.transform.position, vFama, gameManager.fMovingSpeed / 500);
            // MoveTowards lands on the target once it is within one step, and Unity's Vector3
            // equality tolerates tiny float error, so this test is reached; only then is the stat
            // committed and the pending change zeroed.
            if(mask1.transform.position == vFama)
            {
                GameManager.kingdomFama = (int)tempFama;
                GameManager.KFacress = 0;
            }
        }
        else if(GameManager.KFacress < 0)
        {
            // Loss branch with the same sum and clamp, e.g. 5 + (-20) gives -15, which is held at
            // 0.
            tempFama = GameManager.kingdomFama + GameManager.KFacress;
            if(tempFama > 100)
            {
                tempFama = 100;
            }else if(tempFama < 0)
            {
                tempFama = 0;
            }
            IFama.color = Red;
            Fama.color = Red;
            vFama = new Vector3(-21.2f, 52.91f + tempFama * n, 40f);
            mask1.transform.position = Vector3.MoveTowards(mask1.transform.position, vFama, gameManager.fMovingSpeed / 500);
            if(mask1.transform.position == vFama)
            {
                // Committing ends the animation, because with the change zeroed the next frame
                // takes the White branch below.
                GameManager.kingdomFama = (int)tempFama;
                GameManager.KFacress = 0;
            }
        }
        else
        {
            // Nothing pending: the mask is placed straight at the stored value every frame, so a
            // direct change to kingdomFama shows without animation.
            IFama.color = White;
            Fama.color = White;
            mask1.transform.position = new Vector3(-21.2f, 52.91f + GameManager.kingdomFama * n, 40f);
        }
        //Moral
        if(GameManager.KMacress > 0)
        {
            // Moral, Recursos and Equipamento repeat the Fama logic with their own pending field,
            // stored value, mask and X position.
            tempMoral = GameManager.KMacress + GameManager.kingdomMoral; 
            if(tempMoral > 100)
            {
                tempMoral = 100;
            }else if(tempMoral < 0)
            {
                tempMoral = 0;
            }
            vMoral = new Vector3(-7.2f, (tempMoral*n)+52.91f, 40f);
            IMoral.color = Blue;
            Moral.color = Blue;
            mask2.transform.position = Vector3.MoveTowards(mask2.transform.position, vMoral, gameManager.fMovingSpeed / 500);
            if(mask2.transform.position == vMoral)
            {
                GameManager.kingdomMoral = (int)tempMoral;
                // Zeroing KMacress stops this branch from running again on the next frame.
                GameManager.KMacress = 0;
            }
        }
        else if(GameManager.KMacress < 0)
        {
            tempMoral = GameManager.KMacress + GameManager.kingdomMoral;
            if(tempMoral > 100)
            {
                tempMoral = 100;
            }else if(tempMoral < 0)
            {
                tempMoral = 0;
            }
            // Same Y mapping as Fama, with the terms written in the other order.
            vMoral = new Vector3(-7.2f, (tempMoral*n)+52.91f, 40f);
            IMoral.color = Red;
            Moral.color = Red;
            mask2.transform.position = Vector3.MoveTowards(mask2.transform.position, vMoral, gameManager.fMovingSpeed / 500);
            if(mask2.transform.position == vMoral)
            {
                GameManager.kingdomMoral = (int)tempMoral;
                GameManager.KMacress = 0;
            }
        }
        else
        {
            IMoral.color = White;
            Moral.color = White;
            // Snaps the Moral mask to its stored value when nothing is pending.
            mask2.transform.position = new Vector3(-7.2f, (GameManager.kingdomMoral*n)+52.91f, 40f);
        }
        //Recursos
        if(GameManager.KRacress > 0)
        {
            tempRecursos = GameManager.KRacress + GameManager.kingdomRecursos; 
            if(tempRecursos > 100)
            {
                tempRecursos = 100;
            }else if(tempRecursos < 0)
            {
                tempRecursos = 0;
            }
            // Recursos uses X 6.8; e.g. a target of 30 puts the mask at Y 52.91 + 3.06 = 55.97.
            vRecursos = new Vector3(6.8f, tempRecursos * n + 52.91f, 40f);
            IRecursos.color = Blue;
            Recursos.color = Blue;
            mask3.transform.position = Vector3.MoveTowards(mask3.transform.position, vRecursos, gameManager.fMovingSpeed / 500);
            if(mask3.transform.position == vRecursos)
            {
                GameManager.kingdomRecursos = (int)tempRecursos;
                GameManager.KRacress = 0;
            }
        }
        else if(GameManager.KRacress < 0)
        {
            tempRecursos = GameManager.KRacress + GameManager.kingdomRecursos;
            if(tempRecursos > 100)
            {
                tempRecursos = 100;
            }else if(tempRecursos < 0)
            {
                tempRecursos = 0;
            }
            vRecursos = new Vector3(6.8f, tempRecursos * n + 52.91f, 40f);
            IRecursos.color = Red;
            Recursos.color = Red;
            mask3.transform.position = Vector3.MoveTowards(mask3.transform.position, vRecursos, gameManager.fMovingSpeed / 500);
            if(mask3.transform.position == vRecursos)
            {
                GameManager.kingdomRecursos = (int)tempRecursos;
                // The bar stays Red until this commit, after which the White branch takes over.
                GameManager.KRacress = 0;
            }
        }
        else
        {
            IRecursos.color = White;
            Recursos.color = White;
            mask3.transform.position = new Vector3(6.8f, GameManager.kingdomRecursos * n + 52.91f, 40f);
        }
        //Equipamento
        if(GameManager.KEacress > 0)
        {
            tempEquipamento = GameManager.KEacress + GameManager.kingdomEquipamento; 
            if(tempEquipamento > 100)
            {
                tempEquipamento = 100;
            }else if(tempEquipamento < 0)
            {
                tempEquipamento = 0;
            }
            // Equipamento uses X 20.8, the rightmost bar.
            vEquipamento = new Vector3(20.8f, tempEquipamento * n + 52.91f, 40f);
            IEquipamento.color = Blue;
            Equipamento.color = Blue;
            mask4.transform.position = Vector3.MoveTowards(mask4.transform.position, vEquipamento, gameManager.fMovingSpeed / 500);
            if(mask4.transform.position == vEquipamento)
            {
                GameManager.kingdomEquipamento = (int)tempEquipamento;
                GameManager.KEacress = 0;
            }
        }
        else if(GameManager.KEacress < 0)
        {
            tempEquipamento = GameManager.KEacress + GameManager.kingdomEquipamento;
            if(tempEquipamento > 100)
            {
                tempEquipamento = 100;
            }else if(tempEquipamento < 0)
            {
                tempEquipamento = 0;
            }
            vEquipamento = new Vector3(20.8f, tempEquipamento * n + 52.91f, 40f);
            IEquipamento.color = Red;
            Equipamento.color = Red;
            mask4.transform.position = Vector3.MoveTowards(mask4.transform.position, vEquipamento, gameManager.fMovingSpeed / 500);
            if(mask4.transform.position == vEquipamento)
            {
                GameManager.kingdomEquipamento = (int)tempEquipamento;
                GameManager.KEacress = 0;
            }
        }
        else
        {
            IEquipamento.color = White;
            Equipamento.color = White;
            // Snaps the Equipamento mask to its stored value in White.
            mask4.transform.position = new Vector3(20.8f, GameManager.kingdomEquipamento * n + 52.91f, 40f);
        }
        
        // Right side: the card's X has reached fSideMargin and no substitution is in progress.
        if (card.transform.position.x >= gameManager.fSideMargin && !gameManager.isSubstituting)
        {
            // Only nonzero effects resize an icon; a zero effect leaves that icon at the scale it
            // last had.
            if (gameManager.currentCard.kFamaRight != 0)
            {
                // Both X and Y scale as the square root of min(|effect|, 10) / 4, and Z is 0 from
                // the two-argument Vector3; e.g. an effect of -4 gives sqrt(4/4) = 1, and effects
                // beyond 10 scale as 10.
                IFama.transform.localScale = new Vector3(Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kFamaRight), 10))/4), Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kFamaRight), 10))/4));
            }
            if (gameManager.currentCard.kMoralRight != 0)
            {
                IMoral.transform.localScale = new Vector3(Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kMoralRight), 10))/4), Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kMoralRight), 10))/4));
            }
            if (gameManager.currentCard.kRecursosRight != 0)
            {
                IRecursos.transform.localScale = new Vector3(Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kRecursosRight), 10))/4), Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kRecursosRight), 10))/4));
            }
            if (gameManager.currentCard.kEquipamentoRight != 0)
            {
                IEquipamento.transform.localScale = new Vector3(Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kEquipamentoRight), 10))/4), Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kEquipamentoRight), 10))/4));
            }
        }
        else if (card.transform.position.x <= -gameManager.fSideMargin && !gameManager.isSubstituting)
        {
            // Left side, mirrored at -fSideMargin, sizes the icons from the card's Left effects in
            // the same way.
            if (gameManager.currentCard.kFamaLeft != 0)
            {
                IFama.transform.localScale = new Vector3(Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kFamaLeft), 10))/4), Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kFamaLeft), 10))/4));
            }
            if (gameManager.currentCard.kMoralLeft != 0)
            {
                IMoral.transform.localScale = new Vector3(Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kMoralLeft), 10))/4), Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kMoralLeft), 10))/4));
            }
            if (gameManager.currentCard.kRecursosLeft != 0)
            {
                IRecursos.transform.localScale = new Vector3(Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kRecursosLeft), 10))/4), Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kRecursosLeft), 10))/4));
            }
            if (gameManager.currentCard.kEquipamentoLeft != 0)
            {
                IEquipamento.transform.localScale = new Vector3(Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kEquipamentoLeft), 10))/4), Mathf.Sqrt((Mathf.Min(Mathf.Abs(gameManager.currentCard.kEquipamentoLeft), 10))/4));
            }
        }
        else
        {
            // Card between the margins or being substituted: all four icons vanish at zero scale.
            IFama.transform.localScale = new Vector3(0,0,0);
            IMoral.transform.localScale = new Vector3(0,0,0);
            IRecursos.transform.localScale = new Vector3(0,0,0);
            IEquipamento.transform.localScale = new Vector3(0,0,0);
        }
    }
}
