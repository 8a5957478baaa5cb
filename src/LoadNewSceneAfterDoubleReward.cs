/*
 * Shows this game's dollar total, then after timeToWait seconds loads build index 3 for the
 * newTournament cohort, or sceneID otherwise. The coroutine is started by name, so its string must
 * match the method name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadNewSceneAfterDoubleReward : MonoBehaviour
{
    public int sceneID;
    public Text dollarAmount;
    public float timeToWait =1.5f;
    void Start()
    {
        dollarAmount.text = "$ " + PlayerPrefs.GetInt("dollarsInThisGame").ToString();
        StartCoroutine("LoadNextScene");
    }

    IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(timeToWait);
        if(DalmevanSauce.GetPlayerCohort() == "newTournament")
        {
            SceneManager.LoadScene(3);
        }
        else
        {
            SceneManager.LoadScene(sceneID);
        }
        
    }
}
