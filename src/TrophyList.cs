/*
 * Shows one trophy per scene load, cycling through trophyList with a counter kept in PlayerPrefs.
 */
using UnityEngine;

public class TrophyList : MonoBehaviour
{
    public GameObject[] trophyList;
    public int trophyNumber;
    public GameObject trophyParent;

    private void Start()
    {
        trophyNumber = PlayerPrefs.GetInt("trophyNumber");
        // With 3 trophies, a stored value of 3 wraps to index 0 and saves 1.
        if (trophyNumber >= trophyList.Length)
        {
            trophyNumber = 0;
        }
        trophyList[trophyNumber].SetActive(true);
        trophyNumber++;
        PlayerPrefs.SetInt("trophyNumber", trophyNumber);
    }
}
