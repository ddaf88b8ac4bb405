/*
 * Keeps the game's persistent state in one singleton that survives scene loads, mirrored to
 * save.json in Unity's persistent data folder through JsonUtility. Awake reads the file into
 * saveData, or creates it first. Load copies saveData into the live fields, and Save copies them
 * back and rewrites the file. Other scripts edit the public fields directly and then call Save. A
 * non-empty date marks a file that has been saved at least once.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

public class DogTag : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; the methods read and write state through it.
    /// </summary>
    public static DogTag Instance;
    public bool isLoaded;
    public int Fama;
    public int Recursos;
    public int Equipamento;
    public int Moral;
    public int Legalidade;
    public float volume;
    public float vmusica;
    public int[] nomeCount = new int[529];
    public int gotRun;
    public string gotName;
    public int empresasFalidas;
    public int[] topRuns = new int[3];
    public string[] nomeRuns = new string[3];
    public List<Card> cardList;
    public bool primeirojogo = true;
    private string save;
    private GameObject ScriptComponent;

    /// <summary>
    /// This is the shape JsonUtility writes to and reads from save.json, and it needs Serializable.
    /// nomeCount, gotRun and gotName have no field here, so they are never stored.
    /// </summary>
    [Serializable]
    public class GameData
    {
        public string date;
        public int empresasFalidas;
        public int Fama;
        public int Recursos;
        public int Equipamento;
        public int Moral;
        public int Legalidade;
        public List<Card> cardList;
        public int[] topRuns = new int[3];
        public string[] nomeRuns = new string[3];
        public float volume = 0.5f;
        public float vmusica = 0.5f;
        public bool primeirojogo = true;

    }
    private GameData saveData = new GameData();
    /// <summary>
    /// A second copy destroys its own GameObject and returns before it touches the file. With no
    /// file, a blank save is written and read back without calling Load, so the live fields keep
    /// their Inspector values until the next Save.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        save = Application.persistentDataPath + "/save.json";


        if (File.Exists(save))
        {
            string SaveContent = File.ReadAllText(save);
            saveData = JsonUtility.FromJson<GameData>(SaveContent);
            Debug.Log(saveData.date);
            Load();
        }else
        {
            primeirojogo = true;
            Debug.Log(save);
            writeFile(save);

            string savecontent = File.ReadAllText(save);
            saveData = JsonUtility.FromJson<GameData>(savecontent);
        }
       
    }

    /// <summary>
    /// The written date is empty, so a later Load logs that nothing is saved and leaves the live
    /// fields unchanged. Every stat is 0 and both volumes are 0.5.
    /// </summary>
    public void writeFile(string path)
    {
        Debug.Log("arquivo salvo");
        GameData defaulter = new GameData
        {
            date = "",
            Fama = 0,
        };

        defaulter.topRuns[0] = 0;
        defaulter.topRuns[1] = 0;
        defaulter.topRuns[2] = 0;

        defaulter.nomeRuns[0] = "";
        defaulter.nomeRuns[1] = "";
        defaulter.nomeRuns[2] = "";

        defaulter.empresasFalidas = 0;
        defaulter.Recursos = 0;
        defaulter.Equipamento = 0;
        defaulter.Moral = 0;
        defaulter.Legalidade = 0;

        defaulter.volume = 0.5f;
        defaulter.vmusica = 0.5f;
        defaulter.cardList = new List<Card>();

        string json = JsonUtility.ToJson(defaulter);
        File.WriteAllText(path, json);
        defaulter.primeirojogo = true;
    }

    /// <summary>
    /// The copy runs only after at least one Save has set date. cardList is assigned by reference,
    /// so the live list and saveData.cardList become the same object.
    /// </summary>
    public void Load()
    {
        if(saveData.date != "")
        {
            Debug.Log("entrei");
            DogTag.Instance.topRuns[0] = saveData.topRuns[0];
            DogTag.Instance.topRuns[1] = saveData.topRuns[1];
            DogTag.Instance.topRuns[2] = saveData.topRuns[2];

            DogTag.Instance.nomeRuns[0] = saveData.nomeRuns[0];
            DogTag.Instance.nomeRuns[1] = saveData.nomeRuns[1];
            DogTag.Instance.nomeRuns[2] = saveData.nomeRuns[2];

            DogTag.Instance.Fama = saveData.Fama;
            DogTag.Instance.empresasFalidas = saveData.empresasFalidas;
            DogTag.Instance.Recursos = saveData.Recursos;
            DogTag.Instance.Equipamento = saveData.Equipamento;
            DogTag.Instance.Moral = saveData.Moral;
            DogTag.Instance.Legalidade = saveData.Legalidade;
            DogTag.Instance.isLoaded = true;
            DogTag.Instance.cardList = saveData.cardList;
            DogTag.Instance.volume = saveData.volume;
            DogTag.Instance.vmusica = saveData.vmusica;
            DogTag.Instance.primeirojogo = saveData.primeirojogo;
        }
        else
        {
            Debug.Log("Nothing saved in this slot");
        }

    }

    /// <summary>
    /// date takes DateTime.Now formatted by the current culture and serves only as the marker Load
    /// checks. Every call overwrites saveData field by field and rewrites the whole file.
    /// </summary>
    public void Save()
    {
        DateTime now = System.DateTime.Now;
        saveData.date = now.ToString();
        saveData.Fama = DogTag.Instance.Fama;
        saveData.topRuns[0] = DogTag.Instance.topRuns[0];
        saveData.topRuns[1] = DogTag.Instance.topRuns[1];
        saveData.topRuns[2] = DogTag.Instance.topRuns[2];

        saveData.nomeRuns[0] = DogTag.Instance.nomeRuns[0];
        saveData.nomeRuns[1] = DogTag.Instance.nomeRuns[1];
        saveData.nomeRuns[2] = DogTag.Instance.nomeRuns[2];

        saveData.empresasFalidas = DogTag.Instance.empresasFalidas;
        saveData.Recursos = DogTag.Instance.Recursos;
        saveData.Equipamento = DogTag.Instance.Equipamento;
        saveData.Moral = DogTag.Instance.Moral;
        saveData.Legalidade = DogTag.Instance.Legalidade;
        saveData.cardList = DogTag.Instance.cardList;
        saveData.volume = DogTag.Instance.volume;
        saveData.vmusica = DogTag.Instance.vmusica;
        saveData.primeirojogo = DogTag.Instance.primeirojogo;

        

        string json = JsonUtility.ToJson(saveData);
        File.WriteAllText(save, json);
        Debug.Log("salvou");
        Debug.Log(save);
    }


    /// <summary>
    /// Stats come from DefaultValues' statics, which are 0 unless set elsewhere, not the 50s of
    /// DefaultValues.reset. nomeCount and cardList are copies, so DefaultValues keeps its own.
    /// </summary>
    public void ResetSave()
    {
        
        DogTag.Instance.isLoaded = false;
        DogTag.Instance.Fama = DefaultValues.Fama;
        DogTag.Instance.Recursos = DefaultValues.Recursos;
        DogTag.Instance.Equipamento = DefaultValues.Equipamento;
        DogTag.Instance.Moral = DefaultValues.Moral;
        DogTag.Instance.Legalidade = DefaultValues.Legalidade;
        DogTag.Instance.volume = DefaultValues.volume;
        DogTag.Instance.vmusica = DefaultValues.vmusica;
        DogTag.Instance.nomeCount = (int[])DefaultValues.nomeCount.Clone();
        DogTag.Instance.gotRun = DefaultValues.gotRun;
        DogTag.Instance.gotName = DefaultValues.gotName;
        DogTag.Instance.empresasFalidas = DefaultValues.empresasFalidas;
        topRuns = new int[3];
        nomeRuns = new string[3];
        DogTag.Instance.cardList = new List<Card>(DefaultValues.cardList);
        DogTag.Instance.primeirojogo = true;
        // Save writes the reset values with a fresh date, so the file counts as saved rather than
        // empty.
        DogTag.Instance.Save();

    }
}
