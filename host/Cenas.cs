// The start's scenes: each builder makes the objects that a scene's scripts reference, named after
// the field that holds them, and sets their fields from cenas.json (the inspector values and the
// content), as the Unity scene files would. The scripts then load the scenes by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one builder per scene name. Registrar must run before any builder, because every builder
/// reads the parsed data through dados.
/// </summary>
public static class Cenas
{
    /// <summary>
    /// Parsed cenas.json, set by Registrar. The posicoes, textos and cores sections are looked up
    /// by object name, and the other sections by component class name. Objeto and Imagem index
    /// posicoes, textos and cores directly, so those three sections must exist in the file.
    /// </summary>
    static JsonObject dados;
    // Blank placeholder art.
    static readonly Sprite vazio = new Sprite();

    /// <summary>
    /// Each key is the name passed to scene loading and the name Program accepts as its first
    /// argument, checked through Existe.
    /// </summary>
    static readonly Dictionary<string, Action> cenas = new Dictionary<string, Action>
    {
        ["tela inicial"] = TelaInicial,
        ["SampleScene"] = SampleScene,
        ["gameOverScene"] = GameOverScene,
        ["TesteRotacao"] = TesteRotacao,
        ["DropdownSample"] = DropdownSample,
        ["TMP_DigitValidator"] = DigitValidator,
    };

    /// <summary>
    /// Reads cenas.json from the program's own directory, then registers each builder with the loop
    /// under its key.
    /// </summary>
    public static void Registrar()
    {
        dados = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cenas.json"))).AsObject();
        foreach (KeyValuePair<string, Action> cena in cenas)
            EngineLoop.Register(cena.Key, cena.Value);
    }

    /// <summary>
    /// Program checks this before loading, because EngineLoop.Load indexes its own dictionary with
    /// the name and has no fallback for an unknown scene.
    /// </summary>
    public static bool Existe(string cena) => cenas.ContainsKey(cena);

    /// <summary>
    /// Builds the title menu. DogTag, DefaultValues and initialGameManager come first, because the
    /// later fields of the menu and valores refer to objects made here.
    /// </summary>
    public static void TelaInicial()
    {
        DogTag dogTag = Com<DogTag>("DogTag");
        // This runs after Com has applied any DogTag section, so cardList always starts empty.
        dogTag.cardList = new List<Card>();
        DefaultValues valores = Com<DefaultValues>("DefaultValues");
        initialGameManager menu = Com<initialGameManager>("initialGameManager");

        // The chained assignment gives the menu and valores the same clip. The next line does the
        // same for the AudioSource, so both scripts play through one source.
        menu.paperFlip = valores.paperFlip = new AudioClip { name = "paperFlip" };
        menu.audioSource = valores.audioSource = Com<AudioSource>("audioSource");
        menu.musicaAbertura = new AudioClip { name = "musicaAbertura" };
        menu.audioSource2 = Com<AudioSource>("audioSource2");

        // Clicavel makes an image with a BoxCollider2D and a MenuInferior, so these buttons react
        // to mouse messages rather than to Button clicks.
        menu.Botao1 = Clicavel("Botao1");
        menu.Botao2 = Clicavel("Botao2");
        menu.Botao3 = Clicavel("Botao3");
        menu.BotaoFechar = Clicavel("BotaoFechar", false);
        // The objectBotao fields are the GameObjects of the MenuInferior fields above, so
        // activating one also activates the other.
        menu.objectBotao1 = menu.Botao1.gameObject;
        menu.objectBotao2 = menu.Botao2.gameObject;
        menu.objectBotao3 = menu.Botao3.gameObject;
        menu.objectBotaoFechar = menu.BotaoFechar.gameObject;
        // fecharjogo is a UI Button wired straight to the menu method. The returned Button is not
        // stored anywhere.
        Botao("fecharjogo", menu.fecharjogo);

        menu.fundoCreditos = Imagem("fundoCreditos");
        menu.fundoAba = Imagem("fundoAba");
        menu.fundoPapel = Imagem("fundoPapel");
        // Any colours that cores gave these three images are replaced here by colorNull, read
        // after Com applied the initialGameManager section.
        menu.fundoCreditos.color = menu.fundoAba.color = menu.fundoPapel.color = menu.colorNull;
        menu.textoCreditos = Texto("textoCreditos");
        menu.disclaimer = Texto("disclaimer");
        menu.textoEfeitos = Texto("textoEfeitos");
        menu.textoMusica = Texto("textoMusica");
        menu.textoCreditos.color = menu.disclaimer.color = menu.textoEfeitos.color = menu.textoMusica.color = menu.colorNull;

        // Each volume slider is a clickable hitbox plus three images. All of them, and the reset
        // button, are created inactive.
        menu.impactCheckSlider1 = Clicavel("impactCheckSlider1", false);
        menu.impactHitboxSlider1 = menu.impactCheckSlider1.gameObject;
        menu.impactSlider1 = Imagem("impactSlider1", false).gameObject;
        menu.FillSlider1 = Imagem("FillSlider1", false).gameObject;
        menu.BackSlider1 = Imagem("BackSlider1", false).gameObject;
        menu.impactCheckSlider2 = Clicavel("impactCheckSlider2", false);
        menu.impactHitboxSlider2 = menu.impactCheckSlider2.gameObject;
        menu.impactSlider2 = Imagem("impactSlider2", false).gameObject;
        menu.FillSlider2 = Imagem("FillSlider2", false).gameObject;
        menu.BackSlider2 = Imagem("BackSlider2", false).gameObject;
        // resetButton calls valores.reset, not a menu method, and only its GameObject is kept.
        menu.resetButton = Botao("resetButton", valores.reset, false).gameObject;

        // The transition is drawn last, over everything.
        menu.fundoTransition = Imagem("fundoTransition");
    }

    /// <summary>
    /// Builds the main game. ResourceManager and NameGenerator are made before GameManager so it
    /// can be given them. The card object made here is shared with interfaceManager and its
    /// GameObject is handed on to it.
    /// </summary>
    public static void SampleScene()
    {
        ResourceManager recursos = Com<ResourceManager>("ResourceManager");
        // Retratos yields one sprite per CardSprite name in enum order, so
        // sprite[(int)card.sprite] is the matching placeholder.
        recursos.sprite = Retratos();
        NameGenerator nomes = Com<NameGenerator>("NameGenerator");
        GameManager gm = Com<GameManager>("GameManager");
        gm.resourceManager = recursos;
        gm.nameGenerator = nomes;
        gm.tempFail = new int[5];

        gm.paperFlip = new AudioClip { name = "paperFlip" };
        gm.musica = new AudioClip { name = "musica" };
        gm.audioSource = Com<AudioSource>("audioSource");
        gm.musicPlayer = Com<AudioSource>("musicPlayer");

        gm.textEmpresa = Texto("textEmpresa");
        gm.tempodeJogo = Texto("tempodeJogo");
        gm.display = Texto("display");
        gm.textCartasAchadas = Texto("textCartasAchadas");
        gm.textPersonagensAchados = Texto("textPersonagensAchados");
        gm.actionBackground = Imagem("actionBackground");
        gm.actionQuote = Texto("actionQuote");
        gm.cardSpriteRenderer = Imagem("cardGameObject");
        gm.cardGameObject = gm.cardSpriteRenderer.gameObject;
        // The card gets a collider and a CardController. Its position is then set to
        // defaultPositionCard, which overrides any posicoes entry for cardGameObject.
        gm.cardGameObject.AddComponent<BoxCollider2D>();
        gm.mainCardController = gm.cardGameObject.AddComponent<CardController>();
        gm.cardGameObject.transform.position = gm.defaultPositionCard;
        gm.cardGamePlaceholder = Objeto("cardGamePlaceholder");
        gm.characterDialogue = Texto("characterDialogue");
        gm.texNome = Texto("texNome");
        gm.CardGreatText = Texto("CardGreatText");
        gm.NovasCartas = Imagem("NovasCartas").gameObject;
        gm.debugText = Texto("debugText");
        gm.debugLeft = Texto("debugLeft");
        gm.debugRight = Texto("debugRight");
        gm.debugID = Texto("debugID");
        // The four debug texts stay active only if debugOn is true after Com applied the
        // GameManager section.
        foreach (TMP_Text debug in new[] { gm.debugText, gm.debugLeft, gm.debugRight, gm.debugID })
            debug.gameObject.SetActive(gm.debugOn);

        interfaceManager barras = Com<interfaceManager>("interfaceManager");
        barras.gameManager = gm;
        barras.card = gm.cardGameObject;
        barras.Fama = Imagem("Fama");
        barras.Moral = Imagem("Moral");
        barras.Recursos = Imagem("Recursos");
        barras.Equipamento = Imagem("Equipamento");
        barras.mask1 = Imagem("mask1").gameObject;
        barras.mask2 = Imagem("mask2").gameObject;
        barras.mask3 = Imagem("mask3").gameObject;
        barras.mask4 = Imagem("mask4").gameObject;
        barras.IFama = Imagem("IFama");
        barras.IMoral = Imagem("IMoral");
        barras.IRecursos = Imagem("IRecursos");
        barras.IEquipamento = Imagem("IEquipamento");
        // The preview icons start hidden, as near the centre.
        foreach (SpriteRenderer icone in new[] { barras.IFama, barras.IMoral, barras.IRecursos, barras.IEquipamento })
            icone.transform.localScale = Vector3.zero;

        AbasControl abas = Com<AbasControl>("AbasControl");
        abas.gamemanager = gm;
        abas.audioSource = gm.audioSource;
        abas.paperFlip = gm.paperFlip;
        // colider has six slots. The loop fills 0 to 3 with the tabs, and the opcoes array below
        // fills 4 and 5.
        abas.colider = new MenuInferior[6];
        abas.aba = new SpriteRenderer[4];
        abas.sombra = new SpriteRenderer[4];
        abas.papel = new SpriteRenderer[4];
        abas.textotag = new MeshRenderer[4];
        abas.textopapel = new MeshRenderer[4];
        // For each tab i, this makes the clickable aba, its shadow and paper, and two labels. Each
        // label gets a MeshRenderer so that its sorting order can be set.
        for (int i = 0; i < 4; i++)
        {
            abas.colider[i] = Clicavel("aba" + i);
            abas.aba[i] = abas.colider[i].GetComponent<SpriteRenderer>();
            abas.sombra[i] = Imagem("sombra" + i);
            abas.papel[i] = Imagem("papel" + i);
            abas.textotag[i] = Texto("textotag" + i).gameObject.AddComponent<MeshRenderer>();
            abas.textopapel[i] = Texto("textopapel" + i).gameObject.AddComponent<MeshRenderer>();
        }
        // Tab 0 starts in front.
        abas.aba[0].sortingOrder = abas.sombra[0].sortingOrder = abas.papel[0].sortingOrder = 15;
        abas.textotag[0].sortingOrder = abas.textopapel[0].sortingOrder = 15;

        // Each tab gets eight objects named prefix plus column, for example objAbas1_0 to
        // objAbas1_7. Only tab 1's start active.
        abas.objAbas1 = Conteudo("objAbas1_", 0, true);
        abas.objAbas2 = Conteudo("objAbas2_", 0, false);
        abas.objAbas3 = Conteudo("objAbas3_", 0, false);
        // Tab 4 begins with these five controls in columns 0 to 4.
        GameObject[] opcoes =
        {
            Deslizante("SetVolumeEfeito", gm.SetVolumeEfeito),
            Deslizante("SetVolumeMusica", gm.SetVolumeMusica),
            Botao("telaIncial", gm.telaIncial).gameObject,
            (abas.colider[4] = Clicavel("colider4")).gameObject,
            (abas.colider[5] = Clicavel("colider5")).gameObject,
        };
        // Conteudo with de = 5 takes Range(5, 3), making objAbas4_5 to objAbas4_7, so the joined
        // array again has eight entries.
        abas.objAbas4 = opcoes.Concat(Conteudo("objAbas4_", opcoes.Length, false)).ToArray();
        // Deslizante and these Botao and Clicavel calls leave the objects active, so they are
        // hidden here to start tab 4 hidden like tabs 2 and 3.
        foreach (GameObject o in opcoes)
            o.SetActive(false);
        abas.objetoAba4 = Imagem("objetoAba4").gameObject;

        MenuBio bio = Com<MenuBio>("MenuBio");
        bio.gamemanager = gm;
        // No character sheets are made; fichas is an empty array.
        bio.fichas = new Fichasdepersonagem[0];

        gm.fundoGameOver = Imagem("fundoGameOver");
        gm.transition = Imagem("transition");
    }

    /// <summary>
    /// Builds the game over screen. topRuns and nomesTopRecord start as five zeros and five empty
    /// strings, unless the GameOverManager section overwrote them before this.
    /// </summary>
    public static void GameOverScene()
    {
        NameGenerator nomes = Com<NameGenerator>("NameGenerator");
        GameOverManager fim = Com<GameOverManager>("GameOverManager");
        fim.generator = nomes;
        fim.topRuns = new int[5];
        fim.nomesTopRecord = Enumerable.Repeat("", 5).ToArray();
        fim.musica = new AudioClip { name = "musica" };
        fim.audioSource = Com<AudioSource>("audioSource");
        fim.musicPlayer = Com<AudioSource>("musicPlayer");
        fim.EmpresaAtual = Texto("EmpresaAtual");
        fim.SemanasCount = Texto("SemanasCount");
        fim.empresasfalidasText = Texto("empresasfalidasText");
        fim.Recorde1 = Texto("Recorde1");
        fim.semanasRecorde1 = Texto("semanasRecorde1");
        fim.Recorde2 = Texto("Recorde2");
        fim.semanasRecorde2 = Texto("semanasRecorde2");
        fim.Recorde3 = Texto("Recorde3");
        fim.semanasRecorde3 = Texto("semanasRecorde3");
        // NovoRecordeText and NovoRecordeObj are the text component and the GameObject of the same
        // object.
        fim.NovoRecordeText = Texto("NovoRecordeObj");
        fim.NovoRecordeObj = fim.NovoRecordeText.gameObject;
        // One listener fixes the order: saveNomeNum runs first, then Voltaraojogo.
        Botao("Voltaraojogo", () => { fim.saveNomeNum(); fim.Voltaraojogo(); });
    }

    public static void TesteRotacao()
    {
        ResourceManager recursos = Com<ResourceManager>("ResourceManager");
        recursos.sprite = Retratos();
        TesteRotacao giro = Com<TesteRotacao>("TesteRotacao");
        giro.resourceManager = recursos;
        giro.cartasprite = giro.gameObject.AddComponent<SpriteRenderer>();
        // Index 0 is Verso, the first name in CardSprite.
        giro.cartasprite.sprite = recursos.sprite[0];
    }

    /// <summary>
    /// The three targets are private fields, so Campo sets them by reflection. Campo looks up only
    /// non-public instance fields, so a misspelt name makes GetField return null.
    /// </summary>
    public static void DropdownSample()
    {
        DropdownSample amostra = Com<DropdownSample>("DropdownSample");
        Campo(amostra, "text", Objeto("text").AddComponent<TextMeshProUGUI>());
        Campo(amostra, "dropdownWithoutPlaceholder", Objeto("dropdownWithoutPlaceholder").AddComponent<TMP_Dropdown>());
        TMP_Dropdown comPlaceholder = Objeto("dropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        // Only the dropdown with a placeholder starts at -1. The other keeps the value it had when
        // added.
        comPlaceholder.value = -1;
        Campo(amostra, "dropdownWithPlaceholder", comPlaceholder);
        Botao("OnButtonClick", amostra.OnButtonClick);
    }

    public static void DigitValidator()
    {
        // The scene is a single input field whose characters are checked by a TMP_DigitValidator.
        Objeto("inputField").AddComponent<TMP_InputField>().inputValidator = new TMP_DigitValidator();
    }

    // One blank placeholder for each card portrait, named after it.
    static Sprite[] Retratos() => Enum.GetNames(typeof(CardSprite)).Select(n => new Sprite { name = n }).ToArray();

    // An object with its position and label from the data.
    static GameObject Objeto(string nome, bool ativo = true)
    {
        GameObject o = new GameObject(nome);
        // A posicoes entry is JSON for a Vector3 read through JsonUtility. A name with no entry
        // keeps the default position.
        if (dados["posicoes"][nome] is JsonNode posicao)
            o.transform.position = JsonUtility.FromJson<Vector3>(posicao.ToJsonString());
        // A textos entry adds the TMP_Text that Texto later reuses instead of adding a second one.
        if (dados["textos"][nome] is JsonNode texto)
            o.AddComponent<TMP_Text>().text = texto.GetValue<string>();
        // Activity is set last, after position and text. Imagem, Clicavel and Botao pass their
        // flag through to here.
        o.SetActive(ativo);
        return o;
    }

    // A component with its inspector values from the section named after its class.
    static T Com<T>(string nome) where T : Component, new()
    {
        // FromJsonOverwrite sets only the fields named in the section, so other fields keep their
        // initial values. A class with no section keeps all of them.
        T componente = Objeto(nome).AddComponent<T>();
        // The section is chosen by class name, so Com<NameGenerator> reads the same NameGenerator
        // section in both scenes that use it.
        if (dados[typeof(T).Name] is JsonNode valores)
            JsonUtility.FromJsonOverwrite(valores.ToJsonString(), componente);
        return componente;
    }

    static TMP_Text Texto(string nome)
    {
        GameObject o = Objeto(nome);
        // If a textos entry already added a TMP_Text, that one is returned; otherwise an empty one
        // is added.
        return o.GetComponent<TMP_Text>() ?? o.AddComponent<TMP_Text>();
    }

    static SpriteRenderer Imagem(string nome, bool ativo = true)
    {
        SpriteRenderer imagem = Objeto(nome, ativo).AddComponent<SpriteRenderer>();
        // Every image shares the single vazio sprite.
        imagem.sprite = vazio;
        // A cores entry is JSON for a Color with r, g, b and a keys.
        if (dados["cores"][nome] is JsonNode cor)
            imagem.color = JsonUtility.FromJson<Color>(cor.ToJsonString());
        return imagem;
    }

    static MenuInferior Clicavel(string nome, bool ativo = true)
    {
        GameObject o = Imagem(nome, ativo).gameObject;
        o.AddComponent<BoxCollider2D>();
        return o.AddComponent<MenuInferior>();
    }

    static Button Botao(string nome, Action acao, bool ativo = true)
    {
        Button botao = Imagem(nome, ativo).gameObject.AddComponent<Button>();
        botao.onClick.AddListener(acao);
        return botao;
    }

    static GameObject Deslizante(string nome, Action<float> acao)
    {
        Slider slider = Imagem(nome).gameObject.AddComponent<Slider>();
        // The listener receives each new value, so setting slider.value, as the player's press
        // gesture does, calls the given action.
        slider.onValueChanged.AddListener(acao);
        return slider.gameObject;
    }

    // A tab's eight objects, from column 'de' on.
    static GameObject[] Conteudo(string prefixo, int de, bool ativo) =>
        Enumerable.Range(de, 8 - de).Select(k => Imagem(prefixo + k, ativo).gameObject).ToArray();

    // A private [SerializeField] field, as the scene file sets it.
    static void Campo(object alvo, string campo, object valor) =>
        alvo.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(alvo, valor);
}
