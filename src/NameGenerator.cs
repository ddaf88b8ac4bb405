/*
 * Builds a random name from one word of each list and appends II to V when the same slot has been
 * drawn before. Draw counts per slot live in DogTag.Instance.nomeCount, which Start copies into
 * numNome.
 */
using UnityEngine;
using TMPro;


public class NameGenerator : MonoBehaviour
{
    public string[] primeiroNome;
    public string[] segundoNome;
    public string resultadoNome;
    private int rollDice1;
    private int rollDice2;
    private int totalDice;
    private int i;
    public int[] numNome = new int[529];

    void Start()
    {
        for(i = 0; i<528; i++)
        {
            numNome[i] = DogTag.Instance.nomeCount[i];
        }
    }

    public string jointNome()
    {
        rollDice1 = Random.Range(0,primeiroNome.Length);
        rollDice2 = Random.Range(0,segundoNome.Length);
        // The slot is the product of the two indices, e.g. 3 and 4 give 12; a count of 2 to 5 adds
        // a numeral, while 1 or above 5 adds none.
        totalDice = rollDice1 * rollDice2;
        DogTag.Instance.nomeCount[totalDice]++;
        numNome[totalDice] = DogTag.Instance.nomeCount[totalDice];
        resultadoNome = primeiroNome[rollDice1] + " " + segundoNome[rollDice2];
        if(numNome[totalDice] == 2)
        {
            resultadoNome = resultadoNome + " II";
        }
        else if(numNome[totalDice] == 3)
        {
            resultadoNome = resultadoNome + " III";
        }
        else if(numNome[totalDice] == 4)
        {
            resultadoNome = resultadoNome + " IV";
        }
        else if(numNome[totalDice] == 5)
        {
            resultadoNome = resultadoNome + " V";
        }
        return resultadoNome;
    }
}
