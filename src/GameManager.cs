/*
 * Keeps one match's state, the touch counters and the saved totals. Awake reads the totals from
 * PlayerPrefs, and each change this class makes to them is written back at once. The first click
 * starts both the game and the match and zeroes the per-game dollar tally. IncreaseScore then ends
 * the match on the first point, and a player win moves the tournament position stored in
 * PlayerPrefs. A static field holds the instance that woke most recently.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Each instance's Awake overwrites this, so with two instances the one that wakes later wins.
    /// </summary>
    public static GameManager _theGamemanagerInstance;

    public AudioManager _audioManager;
    public ShopManager _shopManager;
    public DestroyCourt _destroyCourt;

    [Header("Match")]
    public bool gameStarted;
    public bool matchStarted;
    public bool inDestruction;
    public GameObject winPlayerTrophy;

    [Header("Touches")]
    public bool playerTouched;
    public bool enemyTouched;
    public int playerTouches;
    public int enemyTouches;

    [Header("Saved Progress")]
    public int totalWins;
    public int totalJumps;
    public int smatches;
    public int currencyDollars;
    public Text currencyDollarsText;

    [Header("Settings")]
    public bool isDebug;
    public int showSmile;
    public bool flippedPlay;
    public float ballSmootnessHardnes = 0.3f;
    public float minOffsetHardness = -1.5f;
    public float maxOffsetHardness = 1.5f;

    void Awake()
    {
        _theGamemanagerInstance = this;

        // A missing key reads as 0, so on a first run every total starts at zero and isDebug is
        // false.
        totalWins = PlayerPrefs.GetInt("totalWins");
        totalJumps = PlayerPrefs.GetInt("totalJumps");
        smatches = PlayerPrefs.GetInt("smatches");
        currencyDollars = PlayerPrefs.GetInt("currencyDollars");
        isDebug = PlayerPrefs.GetInt("isDebug") == 1;
    }

    void Start()
    {
        SetCurrentDollarAmoun();
    }

    void Update()
    {
        // Only the first click passes, because nothing here clears gameStarted. Zeroing
        // dollarsInThisGame makes IncreaseDollarAmount tally only this game's earnings.
        if (!gameStarted && Input.GetMouseButtonDown(0))
        {
            gameStarted = true;
            matchStarted = true;
            PlayerPrefs.SetInt("dollarsInThisGame", 0);
        }
    }

    // One point decides the match; playerID 0 is the player.
    public void IncreaseScore(int playerID)
    {
        // A point is ignored before the first click and during destruction. The first point clears
        // matchStarted below, so every later point in the same match is ignored too.
        if (!matchStarted || inDestruction)
            return;

        matchStarted = false;

        if (playerID == 0)
        {
            Debug.Log("player won the match");
            totalWins++;
            PlayerPrefs.SetInt("totalWins", totalWins);
            NextTournamentPosition();
            winPlayerTrophy.SetActive(true);
        }
        else
        {
            Debug.Log("player lost the match");
        }
    }

    // "playerTournamentPosition" runs 6 (no enemy beaten) down to 1 (fifth enemy beaten).
    void NextTournamentPosition()
    {
        int position = PlayerPrefs.GetInt("playerTournamentPosition");
        // A stored 0 (first run) or 1 (last tournament finished) restarts the count at 6. The
        // first win of a tournament therefore stores 5.
        if (position <= 1)
        {
            position = 6;
        }
        position--;
        PlayerPrefs.SetInt("playerTournamentPosition", position);
        // This stays one below the position: 4 after the first win, 0 after the fifth.
        PlayerPrefs.SetInt("totalEnemiesToDefeat", position - 1);

        // The fifth win, which takes the position from 2 to 1, adds a won tournament and sets the
        // aftetTournament flag. The next win then starts over at 5.
        if (position == 1)
        {
            PlayerPrefs.SetInt("totalTournamentsWon", PlayerPrefs.GetInt("totalTournamentsWon") + 1);
            PlayerPrefs.SetInt("aftetTournament", 1);
        }
    }

    // Callers set their flag before the contact ends: the player before BallTouched, the enemy
    // after it. Both still have it set in BallNotTouched, so a touch is counted there.
    public void BallTouched()
    {
    }

    public void BallNotTouched()
    {
        // Neither flag is cleared here. Each call made while a flag is still set counts another
        // touch, and with both flags set one call counts a touch for each side.
        if (playerTouched)
        {
            playerTouches++;
        }
        if (enemyTouched)
        {
            enemyTouches++;
        }
    }

    public void IncreaseJumps()
    {
        totalJumps++;
        PlayerPrefs.SetInt("totalJumps", totalJumps);
    }

    // Its only caller is the smash at the net, so each call counts one smash too.
    public void IncreaseDollarAmount(int amount)
    {
        // Example: adding 10 to 25 gives 35. dollarsInThisGame also rises by 10 from the zero
        // stored at game start, and the label then shows "$ 35".
        currencyDollars += amount;
        smatches++;
        PlayerPrefs.SetInt("smatches", smatches);
        PlayerPrefs.SetInt("currencyDollars", currencyDollars);
        PlayerPrefs.SetInt("dollarsInThisGame", PlayerPrefs.GetInt("dollarsInThisGame") + amount);
        SetCurrentDollarAmoun();
    }

    public void SetCurrentDollarAmoun()
    {
        currencyDollarsText.text = "$ " + currencyDollars.ToString();
    }

    public void RestartGame()
    {
        // The scene's objects are created anew, so the match flags and touch counts start over.
        // The saved totals are read back from PlayerPrefs.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void StartLightImpactHaptic()
    {
        // Light and medium feedback both call the same plain vibration, since Handheld.Vibrate
        // takes no strength.
        Handheld.Vibrate();
    }

    public void StartMediumtImpactHaptic()
    {
        Handheld.Vibrate();
    }
}
