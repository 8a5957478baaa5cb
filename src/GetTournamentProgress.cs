/*
 * Shows tournament progress when the scene starts: it reads saved counters from PlayerPrefs, fills
 * a bar and a level label from them, and picks a random flag sprite. Start must load the counters
 * before it calls FillMe, because FillMe reads the fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetTournamentProgress : MonoBehaviour
{
    public Text level;
    public Image progressBar;
    public int playerTournamentPosition;
    public int totalEnemiesToDefeat;
    public float fillme;
    public float position;
    public float enemycount;
    public int totalTournamentsWon;

    public Sprite[] countries;
    public Image countryFlag;

    void Start()
    {
       playerTournamentPosition=PlayerPrefs.GetInt("playerTournamentPosition");
       totalEnemiesToDefeat = PlayerPrefs.GetInt("totalEnemiesToDefeat");
       totalTournamentsWon = PlayerPrefs.GetInt("totalTournamentsWon");


        position = playerTournamentPosition;
        enemycount = totalEnemiesToDefeat;
        FillMe();
        // Integer Random.Range excludes its upper bound, so every flag index can be picked; an
        // empty countries array makes this index fail.
        countryFlag.sprite = countries[Random.Range(0, countries.Length)];

    }

    public void FillMe()
    {
       
        // The stage count is wins plus one, capped at five. For example, 2 wins and 1 enemy left
        // give a fill of (3 - 1) / 3 ≈ 0.67.
        float total = totalTournamentsWon+1;
        if(total >= 5)
        {
            total = 5;
        }
        fillme = (total - totalEnemiesToDefeat )/ total;
        // This flag empties the bar once and is then cleared, so later loads use the formula
        // again.
        if(PlayerPrefs.GetInt("aftetTournament") == 1)
        {
            fillme = 0;
            PlayerPrefs.SetInt("aftetTournament", 0);
        }

        progressBar.fillAmount = fillme;
        level.text = totalTournamentsWon.ToString();
    }
}
