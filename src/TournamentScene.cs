/*
 * Plays the tournament win sequence when the scene starts: Start goes through Tournament to
 * WinScene, which shows the light streaks and trophy and sets the two animators.
 */
using UnityEngine;
using TMPro;

public class TournamentScene : MonoBehaviour
{

    public GameObject PlayerAnim;
    public GameObject lightStreaks;
    public GameObject trophy;
    public GameObject EnemyAnim;

	void Start()
	{
		 Tournament();
	}

    Animator playerAnim;
    Animator enemyAnim;

    /// <summary>
    /// Puts both characters back in Idle, looking up each Animator again so it works even if
    /// WinScene has not run.
    /// </summary>
    public void AnimateNext()
    {
        playerAnim = PlayerAnim.GetComponent<Animator>();
        playerAnim.Play("Idle");

        enemyAnim = EnemyAnim.GetComponent<Animator>();
        enemyAnim.Play("Idle");
    }

	// Update is called once per frame
	void Update ()
    {
	}

    void Tournament()
    {
        WinScene();
    }

    void WinScene()
    {
        lightStreaks.SetActive(true);
        trophy.SetActive(true);

        playerAnim = PlayerAnim.GetComponent<Animator>();
        playerAnim.Play("TournamentWin");

        enemyAnim = EnemyAnim.GetComponent<Animator>();
        enemyAnim.Play("Loose");
    }
}
