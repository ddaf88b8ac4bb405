/*
 * Runs the swipe-card loop. The player drags the card sideways, and releasing it past fSideTrigger
 * commits the left or right choice, flies the card off and flips a new one in. The static stats,
 * the deck (resourceManager.list), the draw pile (temporario) and the discard pile (cemiterio) are
 * shared state. Awake fills them from the saved session or from fixed ID ranges. Each commit calls
 * CheckGameOver, then the card's Left or Right, then ChainManagerL or ChainManagerR, which edit
 * the deck. NewCard runs at the edge-on point of the following flip, picks the next card and saves
 * the stats and deck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro; 
using UnityEngine.SceneManagement;

[System.Serializable]
public class GameManager : MonoBehaviour
{
    public NameGenerator nameGenerator;
    public Vector3 defaultPositionCard = Vector3.zero;
    private bool isStarting = true;

    public GameObject cardGameObject;
    public GameObject cardGamePlaceholder;
    public CardController mainCardController;
    public SpriteRenderer cardSpriteRenderer;
    public ResourceManager resourceManager;

    /// <summary>
    /// Static, so the values outlive this component. Awake overwrites them from the save or with
    /// new-run values. CheckGameOver treats a predicted value of 0 or less, or 100 or more, as a
    /// loss; kingdomLegalidade only loses at 100 or more.
    /// </summary>
    public static int kingdomFama = 50;
    public static int kingdomRecursos = 50;
    public static int kingdomEquipamento = 50;
    public static int kingdomMoral = 50;
    public static int kingdomLegalidade = 0; 
    public static int KFacress = 0;
    public static int KMacress = 0;
    public static int KRacress = 0;
    public static int KEacress = 0;
    public static int KLacress = 0;

    public static int failState = 0;


    public float fMovingSpeed = 0.125f;
    public float fSideMargin = 0.5f;
    public float fSideTrigger = 2f;
    float alphaText = 0;
    public Color textColor;
    public Color actionBackgroundColor;

    public float fTransparency = 0.7f;

    private Vector3 pos;

    public TMP_Text textEmpresa;
    public TMP_Text tempodeJogo;
    public TMP_Text display;
    public TMP_Text texNome;
    public TMP_Text characterDialogue;
    public TMP_Text actionQuote;
    public TMP_Text CardGreatText;
    public SpriteRenderer actionBackground;

    string leftQuote, rightQuote, greatText;

    public Card currentCard;
    public Card testCard;

    public int chainID; 
    public int gameoverID;
    private int i;
    private int currentID; 

    public bool isSubstituting, isMenu;

    private bool started;
    public int debugNum = 0;
    private bool isGameOver;
    public bool cooldown;
    public Vector3 finalRotation;
    public Vector3 finalRotationph;
    public Vector3 initRotation;
    Vector2 target;
    int directfly;

    public Vector3 finalsize;
    public Vector3 inisize;

    public Vector3 inisizecard;
    public Vector3 finalsizecard;
    public float turnSpeed = 5f;

    /// <summary>
    /// checkchain is the card ID to load next from resourceManager.chain, taken from isChainedLeft
    /// or isChainedRight on each commit; -1 means draw normally. checkgameover indexes
    /// resourceManager.gameOver.
    /// </summary>
    private int checkchain, checkgameover;
    private int holdChain;
    private int cardsAdd;

    public SpriteRenderer fundoGameOver;
    public SpriteRenderer transition;
    public Color gameOverColor;
    private float alphaVal;
    private Color tmp;

    /// <summary>
    /// Scratch array for CheckGameOver. It needs at least five slots, one per stat, in the order
    /// Fama, Moral, Recursos, Equipamento, Legalidade.
    /// </summary>
    public int[] tempFail;
    /// <summary>
    /// Counts random draws in NewCard. It is shown doubled as weeks, so 7 draws read as 14 semanas.
    /// </summary>
    public int runTime;
    public string nomeEmpresa;
    public bool gameOverCalled;

    private void Awake()
    {
        runTime=0;
        alvo = false;

       isGameOver = false;
       gameOverColor.a = 0;
       fundoGameOver.color = gameOverColor;
       // Fades the transition sprite out on scene entry.
       StartCoroutine(FadeOut(transition)); 



        // A saved session with a deck restores the deck and the five stats; otherwise the deck is
        // rebuilt from the fixed ID ranges below and the stats start as a new run.
        if(DogTag.Instance.isLoaded == true && DogTag.Instance.cardList.Count > 0)
        {
            // The saved list becomes the deck directly, and NewCard stores that same list back on
            // every draw.
            resourceManager.list = DogTag.Instance.cardList;
            kingdomFama = DogTag.Instance.Fama;
            kingdomRecursos = DogTag.Instance.Recursos;
            kingdomEquipamento = DogTag.Instance.Equipamento;
            kingdomMoral = DogTag.Instance.Moral;
            kingdomLegalidade = DogTag.Instance.Legalidade;

        }
        else{
            kingdomFama = 50;
            kingdomRecursos = 50;
            kingdomEquipamento = 50;
            kingdomMoral = 50;
            kingdomLegalidade = 0;
            // A new run starts from an empty deck and takes every card whose cardID falls in one
            // of the listed ranges or single IDs.
            resourceManager.list.Clear();
            // The loop starts at index 1, so cards[0] is not considered here.
            for(int i = 1; i < resourceManager.cards.Length; i++){
                if((resourceManager.cards[i].cardID >= 0 && resourceManager.cards[i].cardID <= 141) || (resourceManager.cards[i].cardID >=201 && resourceManager.cards[i].cardID <=241) || (resourceManager.cards[i].cardID >= 301 && resourceManager.cards[i].cardID <= 341) || (resourceManager.cards[i].cardID >= 401 && resourceManager.cards[i].cardID <= 420) || resourceManager.cards[i].cardID == 500|| resourceManager.cards[i].cardID == 600|| resourceManager.cards[i].cardID == 700|| resourceManager.cards[i].cardID == 800){
                    resourceManager.list.Add(resourceManager.cards[i]);
                }

            }
        }
        
        
        

        resourceManager.cemiterio.Clear();
        // temporario starts as a copy of the deck's entries and is the pile random draws come
        // from; cemiterio starts empty and holds recently drawn cards.
        resourceManager.temporario.Clear();
        for(int i = 0; i < resourceManager.list.Count; i++){
            resourceManager.temporario.Add(resourceManager.list[i]);
        }

        isStarting = true;
        started = false;



        // Set to -1 so the first NewCard does not look for a chained card.
        checkchain = -1;
        // The company name is generated fresh on each scene load rather than read from the save.
        nomeEmpresa = nameGenerator.jointNome();
        textEmpresa.text = nomeEmpresa;
        tempodeJogo.text = (runTime*2).ToString() + " semanas";

        
        // testCard is the face shown before the opening flip swaps a real card in.
        LoadCard(testCard);
    }

    // Start is called before the first frame update
    void Start()
    {
        LoadCard(testCard);
        actionQuote.text = "";
        // Caches the saved effect and music volumes. Update reapplies getMusic to the player every
        // frame, so SetVolumeMusica is heard at once.
        getSound = DogTag.Instance.volume;
        getMusic = DogTag.Instance.vmusica;
        musicPlayer.loop = true;
        musicPlayer.clip = musica;
        musicPlayer.volume = getMusic;
        musicPlayer.Play();
        Debug.Log("volume "+getMusic.ToString());
    }

    /// <summary>
    /// Stores and saves the effect volume, which later flip sounds use through PlayOneShot.
    /// </summary>
    public void SetVolumeEfeito(float volume)
    {
        getSound = volume;
        DogTag.Instance.volume = getSound;
        DogTag.Instance.Save();
    }
    /// <summary>
    /// Stores and saves the music volume; Update picks up the new getMusic on the next frame.
    /// </summary>
    public void SetVolumeMusica(float volumem)
    {
        getMusic = volumem;
        DogTag.Instance.vmusica = getMusic;
        DogTag.Instance.Save();
    }
    public void telaIncial(){
        SceneManager.LoadScene("tela inicial"); 
    }

    // Update is called once per frame
    void Update()
    {
        musicPlayer.volume = getMusic;
        actionQuote.color = textColor;

        tempodeJogo.text = (runTime*2).ToString() + " semanas";
        if (isStarting){
            Debug.Log("Is Starting");
            isMenu = true;
            if(!started){

                Debug.Log("Started");
                // Opening flip, one step per frame, in four phases. First it rotates negatively
                // about world Y while the angle is 0 or has wrapped into 270–360. Once the angle
                // drops below 270 (card edge-on), it calls NewCard once. Then it rotates back
                // while the angle is in 180–359. When the angle wraps past 360 to a small value,
                // it snaps to 0 and unlocks input. For example, 0 minus a small step reads as
                // about 359.9, which keeps the first branch running until about 269.
                if((cardGameObject.transform.rotation.eulerAngles.y >= 270 || cardGameObject.transform.rotation.eulerAngles.y == 0) && !primeiraVirada){
                        // The step is scaled by frame time, so the flip lasts about the same at
                        // any frame rate.
                        k = -turnSpeed*Time.deltaTime*5f;
                        cardGameObject.transform.Rotate(0, k, 0, Space.World);
                         cardGameObject.transform.localScale = Vector3.MoveTowards(cardGameObject.transform.localScale,inisizecard, fMovingSpeed / 10);
                         Debug.Log("comecando rotacao");
                }
                else if(!primeiraVirada && cardGameObject.transform.rotation.eulerAngles.y <= 270){
                       primeiraVirada = true;

                       NewCard();
                        Debug.Log("chamou newcard e deu primeira rotacao");
                }
                else if((cardGameObject.transform.rotation.eulerAngles.y <= 359 && cardGameObject.transform.rotation.eulerAngles.y >= 180) && !segundaVirada){
                        k = turnSpeed*Time.deltaTime*5f;
                        cardGameObject.transform.Rotate(0, k, 0, Space.World);
                         cardGameObject.transform.localScale = Vector3.MoveTowards(cardGameObject.transform.localScale,finalsizecard, fMovingSpeed / 100);
                        Debug.Log("comecou segunda rotacao");
                }
                else if(!segundaVirada && cardGameObject.transform.rotation.eulerAngles.y <= 360){
                            segundaVirada = true;

                            cardGameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
                            started = true;
                            isStarting = false;
                            isMenu = false;
                            // Clears cooldown 0.2 s after the flip ends.
                            StartCoroutine(passiveMe(.2f));
                            Debug.Log("terminou a rotacao");
                }
            }
        }
        if (!isMenu){
            // Tilts the card by its horizontal offset: x = 2 gives -0.5 degrees about Z.
            cardGameObject.transform.eulerAngles = new Vector3 (0, 0, -cardGameObject.transform.position.x / 4);
        }
        // Dragging needs the button held over the card, with no flip, fly-off or cooldown in
        // progress. Only x follows the cursor; y stays at defaultPositionCard.y.
        if(Input.GetMouseButton(0) && mainCardController.isMouseOver && !isSubstituting && !isMenu && !isStarting && !cooldown && started){
            
            Vector2 CursorPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            cardGameObject.transform.position = new Vector3(CursorPosition.x, defaultPositionCard.y,0);
        }
        else if(!isSubstituting && !isMenu && started){
            
            // Otherwise the card slides back toward its rest position by fMovingSpeed world units
            // per frame.
            cardGameObject.transform.position = Vector3.MoveTowards(cardGameObject.transform.position, defaultPositionCard, fMovingSpeed);
        }

        if(cardGameObject.transform.position.x> fSideMargin && !isMenu){
            
            // The quote fades in with distance: at x = 1 the alpha is 0.5, and it reaches 1 at x =
            // 2. The background alpha is capped at fTransparency instead.
            textColor.a = Mathf.Min(Mathf.Abs(cardGameObject.transform.position.x / 2), 1f);
            // Cards with GreatText leave the action background untouched.
            if(currentCard.GreatText == ""){
                actionBackgroundColor.a = Mathf.Min(Mathf.Abs(cardGameObject.transform.position.x / 2), fTransparency);
        actionBackground.color = actionBackgroundColor;
            }
            
            actionQuote.text = rightQuote;

            // Releasing past fSideTrigger commits the right choice.
            if(Input.GetMouseButtonUp(0) && cardGameObject.transform.position.x > fSideTrigger){ 
                // When a game-over card is showing, the commit also plays the flip sound, fades
                // the transition in and loads the game-over scene after 0.5 s. The rest of the
                // commit still runs this frame.
                if(isGameOver == true)
                {
                    audioSource.PlayOneShot(paperFlip,getSound);
                    StartCoroutine(FadeIn(transition));
                    StartCoroutine(passiveLoad(.5f));
                }
                // CheckGameOver adds the card's right-side changes to the current stats. It reads
                // currentID as a card ID, so it must run before ChainManagerR reuses currentID as
                // a list index.
                CheckGameOver(currentCard,1);

                // Kept for NewCard, which runs later when the replacement flip reaches edge-on.
                checkchain = currentCard.isChainedRight;
                // The fly-off heads toward (100, 50).
                directfly = 100;
                alvo = false;
                currentCard.Right();
                ChainManagerR(currentCard); 
                // Hands control to the fly-off and flip sequence below, which also blocks dragging
                // through isMenu.
                isSubstituting = true;
               
            }
             
        }
        else if (cardGameObject.transform.position.x< -fSideMargin && !isMenu){

            textColor.a = Mathf.Min(Mathf.Abs(cardGameObject.transform.position.x / 2), 1f);
            if(currentCard.GreatText == ""){
                actionBackgroundColor.a = Mathf.Min(Mathf.Abs(cardGameObject.transform.position.x / 2), fTransparency);
                actionBackground.color = actionBackgroundColor;
            }
            
            actionQuote.text = leftQuote;

            if(Input.GetMouseButtonUp(0) && cardGameObject.transform.position.x < -fSideTrigger){ 
                if(isGameOver == true)
                {
                    audioSource.PlayOneShot(paperFlip,getSound);
                    StartCoroutine(FadeIn(transition));
                    StartCoroutine(passiveLoad(.5f));
                }
                // Same sequence as the right commit, using the left-side changes, isChainedLeft
                // and a fly-off toward x = -100.
                CheckGameOver(currentCard,0); 
                checkchain = currentCard.isChainedLeft;
                directfly = -100;
                alvo = false;
                currentCard.Left();
                ChainManagerL(currentCard);
                isSubstituting = true;  
            }
        }
        else {
            // Inside the side margins, the quote and background are hidden.
            actionBackgroundColor.a = 0;
            actionBackground.color = actionBackgroundColor;
            textColor.a = 0;
            cardSpriteRenderer.color = Color.white;
        }
        
        // Replacement sequence. The card flies toward (directfly, 50) at a third of fMovingSpeed
        // per frame. Once x reaches directfly, the rotation is reset and testCard is shown at the
        // rest position. Then the same four-phase flip as the opening runs, with NewCard at
        // edge-on.
        if (isSubstituting){
            
            if(!alvo){
                isMenu = true;
                primeiraVirada = false;
                segundaVirada = false;
                target = new Vector2(directfly, 50);
                cardGameObject.transform.position = Vector2.MoveTowards(cardGameObject.transform.position, target, fMovingSpeed / 3);
                // Only x is compared, so arrival is decided when the card reaches x = 100 or -100,
                // whatever its y.
                if((directfly > 0 && cardGameObject.transform.position.x >= directfly) || (directfly < 0 && cardGameObject.transform.position.x <= directfly)){
                    alvo = true;
                    cardGameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
                       LoadCard(testCard); 
                       cardGameObject.transform.position = defaultPositionCard;   
                }
            }
           else {
               if((cardGameObject.transform.rotation.eulerAngles.y >= 270 || cardGameObject.transform.rotation.eulerAngles.y == 0) && !primeiraVirada){
                        k = -turnSpeed*Time.deltaTime*5f;
                        cardGameObject.transform.Rotate(0, k, 0, Space.World);
                        cardGameObject.transform.localScale = Vector3.MoveTowards(cardGameObject.transform.localScale,inisizecard, fMovingSpeed / 10);
                        Debug.Log("comecando rotacao");
                }
                else if(!primeiraVirada && cardGameObject.transform.rotation.eulerAngles.y <= 270){
                       primeiraVirada = true;
                       NewCard();
                       Debug.Log("chamou newcard e deu primeira rotacao");
                }
                else if((cardGameObject.transform.rotation.eulerAngles.y <= 355 && cardGameObject.transform.rotation.eulerAngles.y >= 180) && !segundaVirada){
                        k = turnSpeed*Time.deltaTime*5f;
                        cardGameObject.transform.Rotate(0, k, 0, Space.World);
                         cardGameObject.transform.localScale = Vector3.MoveTowards(cardGameObject.transform.localScale,finalsizecard, fMovingSpeed / 50);
                        Debug.Log("comecou segunda rotacao");
                }
                else if(!segundaVirada && cardGameObject.transform.rotation.eulerAngles.y <= 360){
                        segundaVirada = true;
                        cardGameObject.transform.localScale = finalsizecard;
                        cardGameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
                        isMenu = false;
                        isSubstituting = false;
                        StartCoroutine(passiveMe(.2f));
                        Debug.Log("terminou a rotacao");
                }

                
                
           }
        
        }
          
        // Debug labels are rewritten from currentCard every frame.
        debugText.text = "current card " + debugNum.ToString();
        debugLeft.text = "chained left " + currentCard.isChainedLeft.ToString();
        debugRight.text = "chained right " + currentCard.isChainedRight.ToString();
        debugID.text = "Current ID " + currentCard.cardID.ToString();
    }

    /// <summary>
    /// Shows a card. The card's sprite value, cast to int, indexes resourceManager.sprite. The
    /// quotes are cached for Update's side display, and currentCard and currentID follow the loaded
    /// card.
    /// </summary>
    public void LoadCard(Card card){
        cardSpriteRenderer.sprite = resourceManager.sprite[(int)card.sprite];
        leftQuote = card.leftQuote;
        rightQuote = card.rightQuote;
        CardGreatText.text = card.GreatText;
        currentCard = card;
        characterDialogue.text = card.dialogue;
        texNome.text = card.cardName;
        currentID = card.cardID;
        

    }

   /// <summary>
   /// Picks the next card in priority order: a pending chain card, the game-over card, the debug
   /// walk through temporario, then a random draw. It plays the flip sound and saves state
   /// whichever branch ran.
   /// </summary>
   public void NewCard(){
   

        audioSource.PlayOneShot(paperFlip,getSound);
        if(checkchain >-1 && !isGameOver){
            // Scans the whole chain array for checkchain. The last match wins, and if nothing
            // matches, chainID keeps its previous value.
            for(i = 0; i< resourceManager.chain.Length;i++)
            {
                if(resourceManager.chain[i].cardID == checkchain)
                { Debug.Log("o ID da chain é: " + i.ToString());
                    chainID = i;
                }
            }
            LoadCard(resourceManager.chain[chainID]);
        }
        else if(isGameOver == true){
            StartCoroutine(FadeIn(fundoGameOver));
            // checkgameover, set by CheckGameOver, picks which ending card is shown.
            LoadCard(resourceManager.gameOver[checkgameover]);
        }
        else if(debugOn == true && checkchain == -1){
            // Debug mode walks temporario in order and resets the stats each time, so stat changes
            // cannot end the run.
            LoadCard(resourceManager.temporario[debugNum]);
            debugNum++;
            kingdomFama = 50;
            kingdomRecursos = 50;
            kingdomEquipamento = 50;
            kingdomMoral = 50;
            kingdomLegalidade = 0;
        }
        
        
      else{
            // Only random draws advance runTime.
            runTime++;
        int n = Random.Range(0, resourceManager.temporario.Count);
         holdChain = n ;

         // On a first game, the draw is replaced by the card whose cardID is 0 (the last one if
         // there are several). The flag is cleared and saved below, so this happens once.
         if(DogTag.Instance.primeirojogo == true)
         {
            Debug.Log("PRIMEIRA VEZ HORA DE CHAMAR O CONSELHO");
            for(i=0; i<resourceManager.temporario.Count; i++)
                {
                    if(resourceManager.temporario[i].cardID == 0)
                    {
                        n = i;
                    }
                }

                DogTag.Instance.primeirojogo = false;
         }


         LoadCard(resourceManager.temporario[n]);
        // Cards that break no chain on either side go to the discard pile. Cards with a ChainBreak
        // stay in temporario and can be drawn again straight away.
        if(currentCard.ChainBreakL == -1 && currentCard.ChainBreakR == -1){
            
            
         resourceManager.cemiterio.Add(resourceManager.temporario[n]);
        
         resourceManager.temporario.RemoveAt(n);
         // Once more than 20 cards are discarded, the oldest returns to the draw pile, so a
         // discarded card comes back after 20 further discards.
         if(resourceManager.cemiterio.Count >20){
            resourceManager.temporario.Add(resourceManager.cemiterio[0]);
            resourceManager.cemiterio.RemoveAt(0);
         }
        }
         
         Debug.Log(resourceManager.temporario.Count);
      }

     // Saves after every draw. cardList is the deck, not the draw or discard pile, so a reload
     // rebuilds temporario from the whole deck and starts with an empty cemiterio.
     DogTag.Instance.Fama = kingdomFama;
     DogTag.Instance.Equipamento = kingdomEquipamento;
     DogTag.Instance.Moral = kingdomMoral;
     DogTag.Instance.Recursos = kingdomRecursos;
     DogTag.Instance.Legalidade = kingdomLegalidade;
     DogTag.Instance.cardList = resourceManager.list;
     DogTag.Instance.isLoaded = true;
     DogTag.Instance.Save();
    }

    /// <summary>
    /// Applies a left choice to the deck. If ChainBreakL names a card ID, one matching entry (the
    /// last found) is removed from each of list, temporario and cemiterio. Then, if AddLfrom is
    /// set, every card in cards with an ID from AddLfrom to AddLto inclusive is added to both list
    /// and temporario, and the new-cards banner shows. For example, AddLfrom 201 and AddLto 203 add
    /// cards 201, 202 and 203.
    /// </summary>
    public void ChainManagerL(Card card){
        if(card.ChainBreakL > -1){
            // currentID is reused here as a search index, with -1 meaning not found.
            currentID = -1;
            for(i= 0; i<resourceManager.list.Count; i++){
                if(resourceManager.list[i].cardID == card.ChainBreakL){
                    currentID = i;}
            }
            if(currentID != -1){
                resourceManager.list.RemoveAt(currentID);}

            currentID = -1;
            for(i= 0; i<resourceManager.temporario.Count; i++){
                if(resourceManager.temporario[i].cardID == card.ChainBreakL){
                    currentID = i;}
            }
            if(currentID != -1){
                resourceManager.temporario.RemoveAt(currentID);}

            if(resourceManager.cemiterio.Count >0){
                currentID = -1;
            for(i= 0; i<resourceManager.cemiterio.Count; i++){
                if(resourceManager.cemiterio[i].cardID == card.ChainBreakL){
                    currentID = i;}
                }
                if(currentID != -1){
                    resourceManager.cemiterio.RemoveAt(currentID);}
            }
            }
            

        // A card already in the deck is added again if its ID is in range.
        if(card.AddLfrom > -1){
            for(i=0; i<resourceManager.cards.Length; i++){
                if(resourceManager.cards[i].cardID >= card.AddLfrom && resourceManager.cards[i].cardID <= card.AddLto){
                    resourceManager.list.Add(resourceManager.cards[i]);
                    resourceManager.temporario.Add(resourceManager.cards[i]);
                }
            }
            testNovascartas();
        }
    }

    /// <summary>
    /// Mirror of ChainManagerL, driven by ChainBreakR, AddRfrom and AddRto.
    /// </summary>
    public void ChainManagerR(Card card){
        if(card.ChainBreakR > -1){
            currentID = -1;
            for(i= 0; i<resourceManager.list.Count; i++){
                if(resourceManager.list[i].cardID == card.ChainBreakR){
                    currentID = i;}
            }
            if(currentID != -1){
                resourceManager.list.RemoveAt(currentID);}

            currentID = -1;
            for(i= 0; i<resourceManager.temporario.Count; i++){
                if(resourceManager.temporario[i].cardID == card.ChainBreakR){
                    currentID = i;}
            }
            if(currentID != -1){
                resourceManager.temporario.RemoveAt(currentID);
            }

            if(resourceManager.cemiterio.Count >0){
                currentID = -1;
            for(i= 0; i<resourceManager.cemiterio.Count; i++){
                if(resourceManager.cemiterio[i].cardID == card.ChainBreakR){
                    currentID = i;}
                }
                if(currentID != -1){
                    resourceManager.cemiterio.RemoveAt(currentID);}
            }
            }
            

        if(card.AddRfrom > -1){
            for(i=0; i<resourceManager.cards.Length; i++){
                if(resourceManager.cards[i].cardID >= card.AddRfrom && resourceManager.cards[i].cardID <= card.AddRto){
                    resourceManager.list.Add(resourceManager.cards[i]);
                    resourceManager.temporario.Add(resourceManager.cards[i]);
                }
            }
            testNovascartas();
        }
    }
    

    IEnumerator passiveMe(float secs)
    {
        yield return new WaitForSeconds(secs);
        cooldown = false;
    }
    /// <summary>
    /// After the delay, passes the run length in weeks and the company name through DogTag to the
    /// game-over scene.
    /// </summary>
    IEnumerator passiveLoad(float secs)
    {
        yield return new WaitForSeconds(secs);
        
        DogTag.Instance.gotRun = runTime*2;
        DogTag.Instance.gotName = nomeEmpresa;
       SceneManager.LoadScene("gameOverScene");
    }
    


    /// <summary>
    /// Predicts the five stats after the chosen side into tempFail (direcao 1 is right, any other
    /// value left) and sets isGameOver if any stat leaves its range. The checks run in a fixed
    /// order and each one overwrites checkgameover, so with several failures the last wins: Fama at
    /// 100 and Recursos at 0 gives 4. Nothing here clears isGameOver.
    /// </summary>
    public void CheckGameOver(Card card, int direcao)
    {

        if(direcao == 1){

        tempFail[0] = kingdomFama + card.kFamaRight;
        tempFail[1] = kingdomMoral + card.kMoralRight;
        tempFail[2] = kingdomRecursos + card.kRecursosRight;
        tempFail[3] = kingdomEquipamento + card.kEquipamentoRight;
        tempFail[4] = kingdomLegalidade + card.kLegalidadeRight;
        }else{
        
        tempFail[0] = kingdomFama + card.kFamaLeft;
        tempFail[1] = kingdomMoral + card.kMoralLeft;
        tempFail[2] = kingdomRecursos + card.kRecursosLeft;
        tempFail[3] = kingdomEquipamento + card.kEquipamentoLeft;
        tempFail[4] = kingdomLegalidade + card.kLegalidadeLeft;
        
        }
        // Example: Fama 50 with a change of -50 gives 0, so ending 0.
        if(tempFail[0] <=0)
        {
            checkgameover = 0;
            isGameOver = true;
        }
        if (tempFail[0] >= 100)
        {
            checkgameover = 1;
            isGameOver = true;
        }
        if (tempFail[1] <= 0)
        {
            checkgameover = 2;
            isGameOver = true;
        }
        if (tempFail[1] >= 100)
        {
            checkgameover = 3;
            isGameOver = true;
        }
        if (tempFail[2] <= 0)
        {
            checkgameover = 4;
            isGameOver = true;
        }
        if (tempFail[2] >= 100)
        {
            checkgameover = 5;
            isGameOver = true;
        }
        if (tempFail[3] <= 0)
        {
            // The low-equipment ending depends on the shown card: card ID 441 gives ending 9, any
            // other card gives 6.
            if(currentID == 441){checkgameover = 9;} else{checkgameover = 6;}
            isGameOver = true;
        }
        if (tempFail[3] >= 100)
        {
            checkgameover = 7;
            isGameOver = true;
        }
        // Legalidade has only an upper limit.
        if (tempFail[4] >= 100)
        {
            checkgameover = 8;
            isGameOver = true;
        }
        if (isGameOver)
        { 
            // Music stops as soon as a losing choice is committed, before the game-over card
            // appears.
            musicPlayer.Stop();
        }
    }

    /// <summary>
    /// Lowers alpha by 0.05 every 0.025 s until it is below 0; from 1 that takes 21 steps, about
    /// half a second. alphaVal and tmp are fields, so they are shared with any other fade running
    /// at the same time.
    /// </summary>
    IEnumerator FadeOut(SpriteRenderer devanecido)
    {
        alphaVal = devanecido.color.a;
        tmp = devanecido.color;

        while (devanecido.color.a >= 0)
        {
            alphaVal -= 0.05f;
            tmp.a = alphaVal;
            devanecido.color = tmp;
            yield return new WaitForSeconds(0.025f);
        }
    }

     /// <summary>
     /// Raises alpha by 0.05 every 0.025 s until it passes 1, using the same shared fields as
     /// FadeOut.
     /// </summary>
     IEnumerator FadeIn(SpriteRenderer devanecido)
    {
        alphaVal = devanecido.color.a;
        tmp = devanecido.color;

        while (devanecido.color.a <= 1)
        {
            alphaVal += 0.05f;
            tmp.a = alphaVal;
            devanecido.color = tmp;
            yield return new WaitForSeconds(0.025f);
        }
    }

    public GameObject NovasCartas;
    
    

    /// <summary>
    /// Moves the new-cards banner to y = -43 for three seconds, then to y = 71.
    /// </summary>
    public IEnumerator VemNovasCartas(){
        
        NovasCartas.transform.position = new Vector2(0,-43);
        yield return new WaitForSeconds(3);    
        NovasCartas.transform.position = new Vector2(0,71);
       
        
    }

    public void testNovascartas(){
        StartCoroutine(VemNovasCartas());
    }

    public AudioClip paperFlip;
    public AudioSource audioSource;
    public AudioSource musicPlayer;
    public AudioClip musica;
    public float getSound;
    public float getMusic;

    public TMP_Text textCartasAchadas, textPersonagensAchados;
    public int cartasAchadas;
    public int personagensAchados;

    /// <summary>
    /// Flags for the two halves of a flip; the fly-off clears both before each replacement flip.
    /// </summary>
    bool primeiraVirada = false;
    bool segundaVirada = false;
    float k;
    /// <summary>
    /// Set once the flying card reaches its target x, which switches the replacement sequence from
    /// fly-off to flip.
    /// </summary>
    bool alvo = false;

    /// <summary>
    /// When true, NewCard walks temporario in order instead of drawing at random.
    /// </summary>
    public bool debugOn = false;
    public TMP_Text debugText;
    public TMP_Text debugLeft, debugRight;
    public TMP_Text debugID;
}
