// The start's player: turns typed gestures into the mouse input and UI calls that a player makes,
// runs the loop on, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps what it last printed, so each report can add what showed only between two reports. A
/// single Jogador drives the loop for the whole run.
/// </summary>
public class Jogador
{
    /// <summary>Game time run after each gesture: long enough for flips, flights, fades and bars.</summary>
    public const float Intervalo = 7f;
    // What the camera sees, in world units.
    const float LarguraVista = 60f, BaseVista = -50f, TopoVista = 66f;

    /// <summary>
    /// The lines of the last report, keyed by object name. Quadro compares every frame against
    /// them.
    /// </summary>
    Dictionary<string, string> anterior = new Dictionary<string, string>();
    /// <summary>
    /// Lines that were new or changed during frames since the last report. Cleared when the scene
    /// changes and after each report.
    /// </summary>
    readonly Dictionary<string, string> passagem = new Dictionary<string, string>();
    /// <summary>
    /// One-shot sounds collected from every AudioSource since the last report.
    /// </summary>
    readonly List<string> sons = new List<string>();
    string cenaAtual;

    /// <summary>
    /// Load builds the scene and runs Awake. Then 7 seconds, or 420 frames, pass before the first
    /// screen is printed.
    /// </summary>
    public string Iniciar(string cena)
    {
        EngineLoop.Load(cena);
        Rodar(Intervalo);
        return Tela();
    }

    /// <summary>One gesture: click NAME, drag NAME X, press NAME [VALUE], type NAME TEXT or wait SECONDS.</summary>
    public string Executar(string linha)
    {
        // The line splits into at most three parts, so in "type campo a b" the text is "a b",
        // spaces included.
        string[] p = linha.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string gesto = p.Length > 0 ? p[0] : "";
        // wait needs exactly one non-negative number. "wait 2" runs 120 frames, then the usual 420
        // more before the report.
        if (gesto == "wait" && p.Length == 2 && Numero(p[1], out float segundos) && segundos >= 0)
            Rodar(segundos);
        else if (p.Length < 2 || !new[] { "click", "drag", "press", "type" }.Contains(gesto))
            return "Gesto desconhecido: \"" + linha.Trim() + "\". Use click NOME, drag NOME X, press NOME [VALOR], type NOME TEXTO ou wait SEGUNDOS.";
        else
        {
            // A failed gesture returns at once, without running any time.
            string erro = Gesto(gesto, p);
            if (erro != null)
                return erro;
        }
        Rodar(Intervalo);
        return Depois();
    }

    // A gesture on a named object; says what is wrong, or null once done.
    string Gesto(string gesto, string[] p)
    {
        // Only active objects count. With several of the same name, the first in the loop's list
        // is used.
        GameObject alvo = EngineLoop.Objects.FirstOrDefault(o => o.name == p[1] && o.activeSelf);
        if (alvo == null)
            return "Não há \"" + p[1] + "\" na tela.";
        float valor = 0f;
        // drag always needs a number. press needs one only when a third part is given, so "press
        // vol abc" fails.
        if (gesto == "drag" || (gesto == "press" && p.Length == 3))
            if (p.Length < 3 || !Numero(p[2], out valor))
                return "Falta um número: " + gesto + " " + p[1] + (gesto == "drag" ? " X" : " VALOR") + ".";

        // Press and release over two frames. Frame turns mouseHeld into Input.down and then
        // Input.up, and since hover is set, the object also gets OnMouseOver in both frames.
        if (gesto == "click")
        {
            EngineLoop.hover = alvo;
            Input.mousePosition = alvo.transform.position;
            EngineLoop.mouseHeld = true;
            Quadro();
            EngineLoop.mouseHeld = false;
            Quadro();
        }
        else if (gesto == "drag")
        {
            // The cursor moves in 12 frames from the object's x to the target, with y and z held.
            // From x = 0 to 12, it passes 1, 2, up to 12, and then releases.
            Vector3 de = alvo.transform.position;
            EngineLoop.hover = alvo;
            EngineLoop.mouseHeld = true;
            for (int i = 1; i <= 12; i++)
            {
                Input.mousePosition = new Vector3(de.x + (valor - de.x) * i / 12f, de.y, de.z);
                Quadro();
            }
            EngineLoop.mouseHeld = false;
            Quadro();
        }
        else if (gesto == "type")
        {
            TMP_InputField campo = alvo.GetComponent<TMP_InputField>();
            if (campo == null)
                return "\"" + p[1] + "\" não é um campo de texto.";
            // Characters go through Append one at a time, so the field's validator sees each one.
            // "type campo" with no text appends nothing.
            foreach (char c in p.Length == 3 ? p[2] : "")
                campo.Append(c);
        }
        else if (alvo.GetComponent<Button>() is Button botao && p.Length == 2)
            botao.onClick.Invoke();
        else if (alvo.GetComponent<Slider>() is Slider slider && p.Length == 3)
            slider.value = valor;
        else if (alvo.GetComponent<TMP_Dropdown>() is TMP_Dropdown lista && p.Length == 3)
            lista.value = (int)valor;
        else
            return "\"" + p[1] + "\" não é um botão, controle deslizante ou lista" + (p.Length == 3 ? " que aceite um valor." : ", ou falta o valor.");
        return null;
    }

    static bool Numero(string texto, out float valor) =>
        float.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out valor);

    string Depois() => EngineLoop.quit ? Tela() + "\n(o jogo foi fechado)" : Tela();

    void Rodar(float segundos)
    {
        // 60 frames per second, rounded: 7 s gives 420 frames and 0.01 s gives 1. It stops early
        // once the game quits.
        for (int n = (int)Math.Round(segundos * 60f); n > 0 && !EngineLoop.quit; n--)
            Quadro();
    }

    // One frame, noting what showed only for a while and what sounded.
    void Quadro()
    {
        EngineLoop.Frame();
        string cena = SceneManager.GetActiveScene().name;
        // A scene that has just changed is not compared this frame. passagem is cleared so lines
        // from the old scene are never reported.
        if (cena != cenaAtual)
        {
            // A scene loaded at the end of this frame is first drawn after its first Update.
            cenaAtual = cena;
            passagem.Clear();
            Sons();
            return;
        }
        // A line counts as having shown for a while if it was absent from, or different in, the
        // last report.
        foreach (KeyValuePair<string, string> linha in Visiveis())
            if (!anterior.TryGetValue(linha.Key, out string antes) || antes != linha.Value)
                passagem[linha.Key] = linha.Value;
        Sons();
    }

    void Sons()
    {
        // One-shots are drained every frame, so none is counted twice.
        foreach (AudioSource fonte in EngineLoop.Objects.Select(o => o.GetComponent<AudioSource>()).Where(f => f != null))
        {
            sons.AddRange(fonte.oneShots.Select(s => "som: " + s.clip.name + " (volume " + Num(s.volume) + ")"));
            fonte.oneShots.Clear();
        }
    }

    /// <summary>The scene's name, a line for each object that shows, what showed only for a while, and the sound.</summary>
    string Tela()
    {
        // Drained again to pick up sounds played since the last frame, such as during Load.
        Sons();
        Dictionary<string, string> agora = Visiveis();
        StringBuilder tela = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (string linha in agora.Values)
            tela.Append(linha).Append('\n');
        // Lines seen in passing are listed only if the object shows nothing now.
        foreach (KeyValuePair<string, string> linha in passagem)
            if (!agora.ContainsKey(linha.Key))
                tela.Append("(de passagem) ").Append(linha.Value).Append('\n');
        foreach (string som in sons)
            tela.Append(som).Append('\n');
        // Every AudioSource still playing is listed as music, with its clip and volume.
        foreach (AudioSource fonte in EngineLoop.Objects.Select(o => o.GetComponent<AudioSource>()))
            if (fonte != null && fonte.isPlaying)
                tela.Append("música: " + fonte.clip.name + " (volume " + Num(fonte.volume) + ")\n");
        // The printed lines become the baseline for the next gesture, and the collected extras are
        // dropped.
        anterior = agora;
        passagem.Clear();
        sons.Clear();
        return tela.ToString().TrimEnd('\n');
    }

    static Dictionary<string, string> Visiveis()
    {
        Dictionary<string, string> linhas = new Dictionary<string, string>();
        foreach (GameObject o in EngineLoop.Objects)
        {
            string linha = Linha(o);
            if (linha != null)
                linhas[o.name] = linha;
        }
        return linhas;
    }

    static string Linha(GameObject o)
    {
        Transform t = o.transform;
        // Hidden if inactive, scaled to zero on x or y, or outside the view: |x| > 60, y < -50 or
        // y > 66. An object at (0, 70) gives no line.
        if (!o.activeSelf || t.localScale.x == 0f || t.localScale.y == 0f ||
            Math.Abs(t.position.x) > LarguraVista || t.position.y < BaseVista || t.position.y > TopoVista)
            return null;
        List<string> partes = new List<string>();
        // A text shows only with non-zero alpha and non-empty content. Line breaks are printed as
        // " / ".
        if (o.GetComponent<TMP_Text>() is TMP_Text texto && texto.color.a > 0f && !string.IsNullOrEmpty(texto.text))
            partes.Add("\"" + texto.text.Replace("\n", " / ") + "\"");
        if (o.GetComponent<TMP_InputField>() is TMP_InputField campo)
            partes.Add("campo \"" + campo.text + "\"");
        if (o.GetComponent<TMP_Dropdown>() is TMP_Dropdown lista)
            partes.Add("opção " + lista.value);
        if (o.GetComponent<SpriteRenderer>() is SpriteRenderer imagem && imagem.sprite != null && imagem.color.a > 0f)
        {
            Color c = imagem.color;
            // The colour is printed only when it differs from opaque white.
            partes.Add("imagem" + (imagem.sprite.name == "" ? "" : " " + imagem.sprite.name) +
                (c.r == 1f && c.g == 1f && c.b == 1f && c.a == 1f ? "" : " cor(" + Num(c.r) + ", " + Num(c.g) + ", " + Num(c.b) + ", " + Num(c.a) + ")"));
        }
        // An object with nothing to show gets no line, whatever its position.
        if (partes.Count == 0)
            return null;
        if (t.position != Vector3.zero)
            partes.Add("pos(" + Num(t.position.x) + ", " + Num(t.position.y) + ")");
        if (t.localScale != new Vector3(1f, 1f, 1f))
            partes.Add("escala(" + Num(t.localScale.x) + ", " + Num(t.localScale.y) + ")");
        if (t.eulerAngles != Vector3.zero)
            partes.Add("rot(" + Num(t.eulerAngles.x) + ", " + Num(t.eulerAngles.y) + ", " + Num(t.eulerAngles.z) + ")");
        // The sorting order comes from a SpriteRenderer, else a MeshRenderer, else 0. Order 0 is
        // not printed.
        int ordem = o.GetComponent<SpriteRenderer>()?.sortingOrder ?? o.GetComponent<MeshRenderer>()?.sortingOrder ?? 0;
        if (ordem != 0)
            partes.Add("ordem " + ordem);
        return o.name + ": " + string.Join(" ", partes);
    }

    /// <summary>
    /// Up to two decimals in invariant culture: 0.5 gives "0.5", 1/3 gives "0.33" and 2 gives "2".
    /// </summary>
    static string Num(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
}
