/*
 * Shows the end-of-run screen. It reads the run's weeks and company name from DogTag, counts one
 * more failed company, ranks the run into the top three and counts the weeks up on screen. Start
 * resets the stats in DogTag and saves them. The failed count and top three are written back only
 * when Voltaraojogo returns to the game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverManager : MonoBehaviour
{
    public NameGenerator generator;
    /// <summary>
    /// Needs at least five slots, because NewRecord uses indices 3 and 4 as scratch; nomesTopRecord
    /// needs the same.
    /// </summary>
    public int[] topRuns;
    public bool isnewRecord;
    public bool isCalled;
    private int i;
    public int[] nomeCount = new int [529];
    public int gotRun;
    public string gotName;
    public string[] nomesTopRecord;
    public TMP_Text Recorde1;
    public TMP_Text semanasRecorde1;
    public TMP_Text Recorde2;
    public TMP_Text semanasRecorde2;
    public TMP_Text Recorde3;
    public TMP_Text semanasRecorde3;
    public TMP_Text EmpresaAtual;
    public TMP_Text SemanasCount;
    public TMP_Text NovoRecordeText;
    public GameObject NovoRecordeObj;
    public TMP_Text empresasfalidasText;
    public int temp1;
    public int numfalencia;
    void Awake()
    {

    }
    public AudioSource audioSource;
    public AudioSource musicPlayer;
    public AudioClip musica;
    public float getMusic;

    void Start()
    {
        gotName = DogTag.Instance.gotName;
        gotRun = DogTag.Instance.gotRun;   
        EmpresaAtual.text = gotName;
        numfalencia = DogTag.Instance.empresasFalidas;
        temp1 = 0;
        // Copies the saved top three into the local arrays before NewRecord ranks the current run.
        for( i = 0; i < 3; i++)
        {
            topRuns[i] = DogTag.Instance.topRuns[i];
            nomesTopRecord[i] = DogTag.Instance.nomeRuns[i];
        }

        // The count shown includes this run, but it is saved only by Voltaraojogo.
        numfalencia ++;
        Debug.Log(isnewRecord);
        empresasfalidasText.text = "Empresas falidas: " + numfalencia.ToString();
        NewRecord(gotRun, gotName);

        getMusic = DogTag.Instance.vmusica;
        musicPlayer.loop = true;
        musicPlayer.clip = musica;
        musicPlayer.volume = getMusic;
        musicPlayer.Play();
        Debug.Log("volume "+getMusic.ToString());
        
        Debug.Log("aCordou gameover");
        DogTag.Instance.Fama = 50;
        DogTag.Instance.Equipamento = 50;
        DogTag.Instance.Moral = 50;
        DogTag.Instance.Recursos = 50;
        DogTag.Instance.Legalidade = 50;
        DogTag.Instance.Save();
    }

    // Update is called once per frame
    void Update()
    {
       
        
        SemanasCount.text = temp1.ToString() + " semanas";
        // A new one-second coroutine starts every frame while temp1 is below gotRun. After the
        // first second, the count rises about one per frame until it equals gotRun.
        if(temp1 < gotRun){
            StartCoroutine(increaseSemana(gotRun)); 
        }
        

        

        if(isnewRecord){
            NovoRecordeObj.SetActive(true);
        }
        else{
            NovoRecordeObj.SetActive(false);
        }
        Recorde1.text = nomesTopRecord[0];
        Recorde2.text = nomesTopRecord[1];
        Recorde3.text = nomesTopRecord[2];
        semanasRecorde1.text = topRuns[0].ToString()+" semanas";
        semanasRecorde2.text = topRuns[1].ToString()+" semanas";
        semanasRecorde3.text = topRuns[2].ToString()+" semanas";
    }

    /// <summary>
    /// Inserts the run into the top three and shifts lower entries down; a tie ranks above the
    /// existing run. Example: {30, 20, 10} with 25 becomes {30, 25, 20}, and 5 leaves the list
    /// unchanged with isnewRecord false.
    /// </summary>
    public void NewRecord(int newRun, string getNomeRecord ){

        if(newRun >= topRuns[0]){
            topRuns[3] = topRuns[0];
            topRuns[4] = topRuns[1];
            topRuns[0] = newRun;
            topRuns[1] = topRuns[3];
            topRuns[2] = topRuns[4];

            nomesTopRecord[3] = nomesTopRecord[0];
            nomesTopRecord[4] = nomesTopRecord[1];
            nomesTopRecord[0] = getNomeRecord;
            nomesTopRecord[1] = nomesTopRecord[3];
            nomesTopRecord[2] = nomesTopRecord[4];

            
            Recorde1.text = nomesTopRecord[0];
            Recorde2.text = nomesTopRecord[1];
            Recorde3.text = nomesTopRecord[2];

            isnewRecord = true;
            newRun = 0;
        }
        else if(newRun >= topRuns[1]){
            
            topRuns[3] = topRuns[1];
            
            topRuns[1] = newRun;
            
            topRuns[2] = topRuns[3];

            
            nomesTopRecord[3] = nomesTopRecord[1];
            
            nomesTopRecord[1] = getNomeRecord;
            
            nomesTopRecord[2] = nomesTopRecord[3];

            
            Recorde2.text = nomesTopRecord[1];
            Recorde3.text = nomesTopRecord[2];
            
            isnewRecord = true;

            newRun = 0;
        }
        else if(newRun >= topRuns[2]){
            topRuns[2] = newRun;

            nomesTopRecord[2] = getNomeRecord;

            Recorde3.text = nomesTopRecord[2];
            isnewRecord = true;
            newRun = 0;
        }else{
            isnewRecord = false;
        }

    }
    public void saveNomeNum(){
        if(DogTag.Instance != null){
            // Copies 528 counts from the generator into DogTag; it does not save.
            for(i =0; i< 528;i++){
                DogTag.Instance.nomeCount[i] = generator.numNome[i];
            }
        }
    }
    
   public void Voltaraojogo(){

    // LoadScene takes effect after this frame, so the writes below still run and are saved.
    SceneManager.LoadScene("SampleScene");
     DogTag.Instance.empresasFalidas = numfalencia;
     for(i = 0; i < 3; i++){
            DogTag.Instance.topRuns[i] = topRuns[i];
            DogTag.Instance.nomeRuns[i] = nomesTopRecord[i];
        }
      DogTag.Instance.Save();
   }
    
    IEnumerator increaseSemana(int semanastotal)
    {
        
        yield return new WaitForSeconds(1);
        // Rechecked after the wait, so overlapping coroutines cannot push temp1 past gotRun.
        if(temp1 < gotRun){
            temp1++;
        }
    }
}
