/*
 * Holds static defaults for DogTag's save fields. The instance method reset plays a sound,
 * overwrites DogTag.Instance with starting values and saves them. reset needs DogTag.Awake to have
 * set Instance first, because every line goes through it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static defaults read by DogTag.ResetSave.
/// </summary>
public class DefaultValues : MonoBehaviour
{
    public static bool isLoaded = false;
    public static int Fama = 0;
    public static int Recursos = 0;
    public static int Equipamento = 0;
    public static int Moral = 0;
    public static int Legalidade = 0;
    public static float volume = 0.5f;
    public static float vmusica = 0.5f;
    public static int[] nomeCount = new int[529];
    public static int gotRun = 0;
    public static string gotName = "";
    public static int empresasFalidas = 0;
    public static int[] topRuns = new int[3];
    public static string[] nomeRuns = new string[3];
    public AudioClip paperFlip;
    public AudioSource audioSource;
    public float vol;


    /// <summary>
    /// ResetSave hands DogTag a copy of this list, so later changes to DogTag's list leave it as it
    /// is.
    /// </summary>
    public static List<Card> cardList = new List<Card>();


    /// <summary>
    /// Scores and names are cleared. Fama, Recursos, Equipamento and Moral become 50, Legalidade
    /// and empresasFalidas become 0, and cardList becomes a new empty list. Save then stamps the
    /// current time, so a later Load treats the file as filled.
    /// </summary>
    public void reset()
    {
        vol = DogTag.Instance.volume;
        audioSource.PlayOneShot(paperFlip, vol);
        DogTag.Instance.topRuns[0] = 0;
        DogTag.Instance.topRuns[1] = 0;
        DogTag.Instance.topRuns[2] = 0;

        DogTag.Instance.nomeRuns[0] = "";
        DogTag.Instance.nomeRuns[1] = "";
        DogTag.Instance.nomeRuns[2] = "";

        DogTag.Instance.Fama = 50;
        DogTag.Instance.empresasFalidas = 0;
        DogTag.Instance.Recursos = 50;
        DogTag.Instance.Equipamento = 50;
        DogTag.Instance.Moral = 50;
        DogTag.Instance.Legalidade = 0;
        DogTag.Instance.isLoaded = false;
        DogTag.Instance.cardList = new List<Card>();
        DogTag.Instance.volume = 0.5f;
        DogTag.Instance.vmusica = 0.5f;
        DogTag.Instance.primeirojogo = true;
        DogTag.Instance.Save();
    }
}
