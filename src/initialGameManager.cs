/*
 * Runs the title menu. Start restores the volumes, starts the looping music and fades the
 * transition overlay out. Update polls the left mouse button against the MenuInferior hover flags
 * to start the game, open or close the credits and settings panels, and drag two volume sliders.
 * Volumes are shared through DogTag.Instance and saved there. isPress1 and isPress2 record which
 * panel is open and flip only in coroutines 0.1 s after a click, so a close branch cannot fire on
 * the click that opened its panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class initialGameManager : MonoBehaviour
{
    //Sons
    public AudioClip paperFlip;
    public AudioSource audioSource;
    /// <summary>
    /// Effect volume in 0 to 1, as the slider maps it; this default holds only until DogTag has
    /// loaded saved values.
    /// </summary>
    public float volumSounds = 0.7f;
    public AudioClip musicaAbertura;
    public AudioSource audioSource2;
    public float volumMusica = 0.5f;

    //Botões do menu inicial
    public MenuInferior Botao1;
    /// <summary>
    /// Update reads only the isMouseOver flags: Botao1 starts the game, Botao3 opens credits,
    /// Botao2 opens settings, and BotaoFechar closes whichever panel is open.
    /// </summary>
    public MenuInferior Botao2;
    public MenuInferior Botao3;
    public MenuInferior BotaoFechar;

    //objeto pai dos botões
    public GameObject objectBotao1;
    public GameObject objectBotao2;
    public GameObject objectBotao3;
    public GameObject objectBotaoFechar;

    //Objetos de transição
    public SpriteRenderer fundoTransition;
    public SpriteRenderer fundoCreditos;
    public SpriteRenderer fundoAba;
    public SpriteRenderer fundoPapel;
    /// <summary>
    /// Shared by FadeIn and FadeOut, which is why the start-game click stops all coroutines before
    /// FadeIn begins.
    /// </summary>
    private float alphaVal;
    private Color tmp;
    //Cena atual
    private Scene scene;
    //Variáveis de verificação

    private bool isPress1;

    /// <summary>
    /// True while settings is open, as isPress1 is for credits; both change only in waitPres1 and
    /// waitPres2.
    /// </summary>
    private bool isPress2;

    //Aba de créditos
    public TMP_Text textoCreditos;
    public TMP_Text disclaimer;
    public Color textColor;
    public Color abbaColor;
    /// <summary>
    /// Panels are hidden by assigning colorNull and shown by assigning textColor, abbaColor and
    /// fundoColor.
    /// </summary>
    public Color colorNull;
    public Color fundoColor;

    //Aba de Efeitos
    public Color impactColor;
    public Color slideBackColor;
    public Color slideFillColor;
    public TMP_Text textoEfeitos;
    /// <summary>
    /// World Y shared by the first slider's handle, hitbox and fill; only X follows the cursor.
    /// </summary>
    public int ySlide1;
    private float S1positionX;
    public MenuInferior impactCheckSlider1;
    public GameObject impactHitboxSlider1;
    public GameObject impactSlider1;
    public GameObject FillSlider1;
    public GameObject BackSlider1;

    //Aba de música
    public TMP_Text textoMusica;
    public int ySlide2;
    private float S2positionX;
    public MenuInferior impactCheckSlider2;
    public GameObject impactHitboxSlider2;
    public GameObject impactSlider2;
    public GameObject FillSlider2;
    public GameObject BackSlider2;

    //Bottão Resetar Mapa
    public GameObject resetButton;

    void Start()
    {
        // Saved settings replace the defaults, and the values are then written back so DogTag
        // holds the volumes in use from the start.
        if(DogTag.Instance.isLoaded)
        {
            volumSounds = DogTag.Instance.volume;
            volumMusica = DogTag.Instance.vmusica;
        }
        StartCoroutine(FadeOut());
        audioSource2.loop = true;
        audioSource2.clip = musicaAbertura;
        audioSource2.Play();
        DogTag.Instance.volume = volumSounds;
        DogTag.Instance.vmusica = volumMusica;
    }

    void Update()
    {
        //Controle do Volume
        audioSource2.volume = volumMusica;
        //Botões do menu inicial
        if (Input.GetMouseButtonDown(0) && Botao1.isMouseOver)
        {
            audioSource.PlayOneShot(paperFlip, volumSounds);
            // Saves, then fades the overlay in while passiveMe loads SampleScene after 0.5 s;
            // StopAllCoroutines halts a FadeOut still running so the two fades do not both write
            // alphaVal.
            DogTag.Instance.Save();
            StopAllCoroutines();
            StartCoroutine(FadeIn());
            StartCoroutine(passiveMe(0.5f));
        }
        //Abrir aba de créditos
        if (Input.GetMouseButtonDown(0) && Botao3.isMouseOver)
        {
            audioSource.PlayOneShot(paperFlip, volumSounds);
            // The sound plays on any click, but the panel opens only while the credits flag is
            // false; waitPres1 sets it true 0.1 s later.
            if(isPress1 == false)
            {
                // Clearing the hover flags keeps this click from matching the later button
                // branches in the same frame; OnMouseOver sets them again while the cursor stays
                // over a collider.
                Botao3.isMouseOver = false;
                Botao2.isMouseOver = false;
                BotaoFechar.isMouseOver = false;
                textoCreditos.color = textColor;
                disclaimer.color = textColor;
                fundoCreditos.color = fundoColor;
                fundoAba.color = abbaColor;
                fundoPapel.color = fundoColor;
                StartCoroutine(waitPres1(0.1f));
                objectBotao1.SetActive(false);
                objectBotao2.SetActive(false);
                objectBotao3.SetActive(false);
                objectBotaoFechar.SetActive(true);
                Debug.Log(isPress1);
            }
        }
        //Fechar aba de créditos
        if (Input.GetMouseButtonDown(0) && BotaoFechar.isMouseOver)
        {
            audioSource.PlayOneShot(paperFlip, volumSounds);
            // Acts only once the credits flag is true, which cannot happen on the frame that
            // opened the panel.
            if(isPress1 == true)
            {
                Botao3.isMouseOver = false;
                Botao2.isMouseOver = false;
                BotaoFechar.isMouseOver = false;
                textoCreditos.color = colorNull;
                disclaimer.color = colorNull;
                fundoCreditos.color = colorNull;
                fundoAba.color = colorNull;
                fundoPapel.color = colorNull;
                StartCoroutine(waitPres1(0.1f));
                objectBotao1.SetActive(true);
                objectBotao2.SetActive(true);
                objectBotao3.SetActive(true);
                objectBotaoFechar.SetActive(false);
                Debug.Log(isPress1);
            }
        }
        //Abrir aba de efeitos
        if (Input.GetMouseButtonDown(0) && Botao2.isMouseOver && isPress2 == false)
        {
            // Unlike the credits branches, the open state is part of the condition, so a click
            // with settings already open plays no sound here.
            Botao3.isMouseOver = false;
            Botao2.isMouseOver = false;
            BotaoFechar.isMouseOver = false;
            audioSource.PlayOneShot(paperFlip, volumSounds);
            impactHitboxSlider1.SetActive(true);
            impactSlider1.SetActive(true);
            FillSlider1.SetActive(true);
            BackSlider1.SetActive(true);
            impactHitboxSlider2.SetActive(true);
            impactSlider2.SetActive(true);
            FillSlider2.SetActive(true);
            BackSlider2.SetActive(true);
            textoEfeitos.color = textColor;
            textoMusica.color = textColor;
            fundoCreditos.color = fundoColor;
            fundoAba.color = abbaColor;
            fundoPapel.color = fundoColor;
            objectBotao1.SetActive(false);
            objectBotao2.SetActive(false);
            objectBotao3.SetActive(false);
            objectBotaoFechar.SetActive(true);
            resetButton.SetActive(true);
            StartCoroutine(waitPres2(0.1f));
        }
        //Fechar aba de efeitos
        if (Input.GetMouseButtonDown(0) && BotaoFechar.isMouseOver && isPress2 == true)
        {
            Botao3.isMouseOver = false;
            Botao2.isMouseOver = false;
            BotaoFechar.isMouseOver = false;
            // Closing settings saves the volumes that the sliders left in DogTag.
            DogTag.Instance.Save();
            audioSource.PlayOneShot(paperFlip, volumSounds);
            impactHitboxSlider1.SetActive(false);
            impactSlider1.SetActive(false);
            FillSlider1.SetActive(false);
            BackSlider1.SetActive(false);
            impactHitboxSlider2.SetActive(false);
            impactSlider2.SetActive(false);
            FillSlider2.SetActive(false);
            BackSlider2.SetActive(false);
            textoMusica.color = colorNull;
            textoEfeitos.color = colorNull;
            fundoCreditos.color = colorNull;
            fundoAba.color = colorNull;
            fundoPapel.color = colorNull;
            objectBotao1.SetActive(true);
            objectBotao2.SetActive(true);
            objectBotao3.SetActive(true);
            objectBotaoFechar.SetActive(false);
            resetButton.SetActive(false);
            StartCoroutine(waitPres2(0.1f));
        }

        //slider de efeitos
        if (Input.GetMouseButton(0) && impactCheckSlider1.isMouseOver)
        {
            Vector2 CursorPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Clamping X to the -25..25 track makes the volume ((x/100*4)+1)/2 run from 0 to 1;
            // e.g. x = 10 gives 0.7 and x = 0 gives 0.5.
            S1positionX = Mathf.Min(Mathf.Max(CursorPosition.x, -25f), 25f);
            impactSlider1.transform.position = new Vector3(S1positionX, ySlide1, 4);
            impactHitboxSlider1.transform.position = new Vector3(S1positionX, ySlide1, 4);
            // The fill is placed 25 units left of the handle.
            FillSlider1.transform.position = new Vector3(S1positionX-25, ySlide1, 4);
            volumSounds = ((S1positionX / 100 * 4) + 1) / 2;
            DogTag.Instance.volume = volumSounds;
            // Saves on every frame the button is held over the slider.
            DogTag.Instance.Save();
        }
        //slider de Música
        if (Input.GetMouseButton(0) && impactCheckSlider2.isMouseOver)
        {
            Vector2 CursorPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            S2positionX = Mathf.Min(Mathf.Max(CursorPosition.x, -25f), 25f);
            impactSlider2.transform.position = new Vector3(S2positionX, ySlide2, 4);
            impactHitboxSlider2.transform.position = new Vector3(S2positionX, ySlide2, 4);
            FillSlider2.transform.position = new Vector3(S2positionX-25, ySlide2, 4);
            // Same mapping as the effects slider; audioSource2 picks up the new volume at the top
            // of the next Update.
            volumMusica = ((S2positionX / 100 * 4) + 1) / 2;
            DogTag.Instance.vmusica = volumMusica;
            DogTag.Instance.Save();
        }
    }
    IEnumerator passiveMe(float secs)
    {
        // Delays the load by secs so FadeIn can darken the overlay first.
        yield return new WaitForSeconds(secs);
        SceneManager.LoadScene("SampleScene");
    }
    //Aba de créditos aberto
    IEnumerator waitPres1(float secs)
    {
        // Flips rather than sets the flag, so each open or close click starts one call that moves
        // the flag to the other state.
        yield return new WaitForSeconds(secs);
        if(isPress1 == true)
        {
            Debug.Log("Tornou Falso 1");
            isPress1 = false;
        }else
        {
            Debug.Log("Tornou Verdade 1");
            isPress1 = true;
        }
    }
    //Aba de efeitos aberto
    IEnumerator waitPres2(float secs)
    {
        yield return new WaitForSeconds(secs);
        if(isPress2 == true)
        {
            Debug.Log("Tornou Falso 2");
            isPress2 = false;
        }else
        {
            Debug.Log("Tornou Verdade 2");
            isPress2 = true;
        }
    }
    //Efeito de transição FADE IN
    IEnumerator FadeIn()
     {
         // Raises alpha from its current value by 0.05 every 0.025 s; starting from 0, it needs
         // about 20 steps, roughly half a second, to pass 1 and end the loop.
         alphaVal = fundoTransition.color.a;
         tmp = fundoTransition.color;
         while(fundoTransition.color.a <= 1)
         {
             alphaVal += 0.05f;
             tmp.a = alphaVal;
             fundoTransition.color = tmp;
             yield return new WaitForSeconds(.025f);   
         }
     }
    //Efeito de transição FADE OUT
     IEnumerator FadeOut()
     {
         // Lowers alpha the same way until it falls below 0, leaving the overlay transparent.
         alphaVal = fundoTransition.color.a;
         tmp = fundoTransition.color;
         while(fundoTransition.color.a >= 0)
         {
             alphaVal -= 0.05f;
             tmp.a = alphaVal;
             fundoTransition.color = tmp;
             yield return new WaitForSeconds(.025f);   
         }
     }
     //Função de fechar o jogo
    public void fecharjogo()
    {
        audioSource.PlayOneShot(paperFlip, volumSounds);
        // Application.Quit is ignored in the editor, so this only closes a built player.
        Application.Quit();
    }
}
