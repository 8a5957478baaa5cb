/*
 * Builds the tournament ladder scene from saved progress. Start reads the ladder position (6 where
 * no enemy is beaten yet, down to 1) and the total wins from PlayerPrefs. It then chooses the
 * player's stand, the canvases and the defeated enemy for that position, spawns the player's skin
 * and five enemies, and marks the beaten enemies. A chain of coroutines then plays the climb:
 * StartCamOff (only at position 6) and MoveUp lead to MoveUpstairs, which runs NextEnemy and
 * LoadLevel and ends by loading build index 0. Coroutines are started by name, so the strings must
 * match the method names.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class NewTournamentSystem : MonoBehaviour
{
    /// <summary>
    /// Indexed by the saved currentCharaterSkin value, which must lie within the array.
    /// </summary>
    public GameObject[] skinModels;

    public GameObject DefeatedEnemyPlayerController;
    public Animator animDefeatedEnemyPlayerController;
    public GameObject PlayerAnimController;
    public Animator animPlayerController;


    public CinemachineVirtualCamera currentCamera;
    public CinemachineVirtualCamera inBetweenCamera;
    public GameObject inBetweenCameraObject;

    public GameObject hitEnemyParticle;
    public GameObject EnemyAnim;
    public Animator animEnemy;
    public GameObject CanvasTournamentDefeated;
    public GameObject CanvasTournamentNext;

    public GameObject changeBackground;
    public GameObject startCam;
    public NewTournamentList newTournamentList;


    /// <summary>
    /// Stands are numbered from the bottom of the ladder. The player goes on stand 6 - position,
    /// and on stand 1 at position 6; for example, position 3 uses playerParent3.
    /// </summary>
    public GameObject playerParent1;
    public GameObject playerParent2;
    public GameObject playerParent3;
    public GameObject playerParent4;
    public GameObject playerParent5;

    public GameObject enemyParent1;
    public GameObject enemyParent2;
    public GameObject enemyParent3;
    public GameObject enemyParent4;
    public GameObject enemyParent5;
    public GameObject playerCharacter;
    public GameObject thePlayerParent;
    public int tournamentPosition;
    public int totalWins;
    public int spawningStartNumber;

    public GameObject staticCamera;
    public GameObject emojiCanvasEnemy1;
    public GameObject emojiCanvasEnemy2;
    public GameObject emojiCanvasEnemy3;
    public GameObject emojiCanvasEnemy4;
    public GameObject emojiCanvasEnemy5;

    public GameObject canvasNextEnemy1;
    public GameObject canvasNextEnemy2;
    public GameObject canvasNextEnemy3;
    public GameObject canvasNextEnemy4;
    public GameObject canvasNextEnemy5;

    /// <summary>
    /// These labels are numbered from the top: enemyName5 labels the enemy on stand 1, and
    /// enemyName1 labels the enemy on stand 5.
    /// </summary>
    public TMP_Text enemyName1;
    public TMP_Text enemyName2;
    public TMP_Text enemyName3;
    public TMP_Text enemyName4;
    public TMP_Text enemyName5;

    public Animator theCharacterAnimator;

    public GameObject showCanvas;
    public GameObject nextEmojiCanvas;


    // Start is called before the first frame update
    void Start()
    {


        tournamentPosition = PlayerPrefs.GetInt("playerTournamentPosition");
        totalWins = PlayerPrefs.GetInt("totalWins");

        // Reaching 99 wins restarts the ladder at position 6 with zero wins. The related
        // PlayerPrefs keys are written so later scenes see the reset.
        if(totalWins>=99)
        {
            tournamentPosition = 6;
            totalWins =0;
            PlayerPrefs.SetInt("totalEnemiesToDefeat", 5);
            PlayerPrefs.SetInt("totalTournamentsWon",0);
            PlayerPrefs.SetInt("playerTournamentPosition", 6);
            PlayerPrefs.SetInt("totalWins", 0);
        }

        // For every position the first spawn index is totalWins - (6 - position). For example, 12
        // wins at position 4 give 10, so stands 1 to 5 get list entries 10 to 14. The result must
        // not be negative, and the list needs that many entries.
        if(tournamentPosition == 6)
        {
            spawningStartNumber = totalWins;
            thePlayerParent = playerParent1;
            canvasNextEnemy5.SetActive(true);
            CanvasTournamentNext = canvasNextEnemy4;
            showCanvas = emojiCanvasEnemy1;
            nextEmojiCanvas = emojiCanvasEnemy2;

        }

        // Position 6 is handled by its own if, so this chain covers positions 5 down to 1. Only
        // these branches set DefeatedEnemyPlayerController.
        if(tournamentPosition == 5)
        {
            spawningStartNumber = totalWins-1;
            thePlayerParent = playerParent1;
            DefeatedEnemyPlayerController = enemyParent1;
            canvasNextEnemy5.SetActive(true);
            CanvasTournamentNext = canvasNextEnemy4;
            canvasNextEnemy5.SetActive(true);
            showCanvas = emojiCanvasEnemy1;
            nextEmojiCanvas = emojiCanvasEnemy2;


        }
        else if(tournamentPosition == 4)
        {
            spawningStartNumber = totalWins -2;
            thePlayerParent = playerParent2;
            DefeatedEnemyPlayerController = enemyParent2;
            canvasNextEnemy4.SetActive(true);
            CanvasTournamentNext = canvasNextEnemy3;
            canvasNextEnemy4.SetActive(true);
            showCanvas = emojiCanvasEnemy2;
            nextEmojiCanvas = emojiCanvasEnemy3;

        }
        else if (tournamentPosition == 3)
        {
            spawningStartNumber = totalWins - 3;
            thePlayerParent = playerParent3;
            DefeatedEnemyPlayerController = enemyParent3;
            canvasNextEnemy3.SetActive(true);
            CanvasTournamentNext = canvasNextEnemy2;
            canvasNextEnemy3.SetActive(true);
            showCanvas = emojiCanvasEnemy3;
            nextEmojiCanvas = emojiCanvasEnemy4;

        }
        else if (tournamentPosition == 2)
        {
            spawningStartNumber = totalWins - 4;
            thePlayerParent = playerParent4;
            // prepareForWin is stored as 1 at position 2 and as 0 at position 1.
            PlayerPrefs.SetInt("prepareForWin", 1);
            DefeatedEnemyPlayerController = enemyParent4;
            canvasNextEnemy2.SetActive(true);
            CanvasTournamentNext = canvasNextEnemy1;
            canvasNextEnemy2.SetActive(true);
            showCanvas = emojiCanvasEnemy4;
            nextEmojiCanvas = emojiCanvasEnemy5;
        }
        else if (tournamentPosition == 1)
        {
            spawningStartNumber = totalWins - 5;
            thePlayerParent = playerParent5;
            PlayerPrefs.SetInt("prepareForWin", 0);
            DefeatedEnemyPlayerController = enemyParent5;
            canvasNextEnemy1.SetActive(true);
            nextEmojiCanvas = emojiCanvasEnemy5;
            showCanvas = emojiCanvasEnemy5;
        }
 
        int currentSkin = PlayerPrefs.GetInt("currentCharaterSkin");
        GameObject thePlayerCharacter = Instantiate(skinModels[currentSkin]);
        thePlayerCharacter.transform.parent = thePlayerParent.transform;

        // The skin is placed at a fixed offset inside its stand, turned 90 degrees and mirrored on
        // X by the negative scale. The enemies below use the same pose at z -6.
        thePlayerCharacter.transform.localPosition = new Vector3(0.53f, 0f, -7.77f);
        thePlayerCharacter.transform.localRotation = Quaternion.Euler(0f,90f,0f);
        thePlayerCharacter.transform.localScale = new Vector3(-1,1,1);
        thePlayerCharacter.SetActive(true);
        // The stand's animator drives the climb, while the skin's own animator plays the Idle and
        // Win poses.
        animPlayerController = thePlayerParent.GetComponent<Animator>();
        PlayerAnimController = thePlayerParent;

        // Both virtual cameras follow the stand, so the view stays on the player while the stand
        // animates up the stairs.
        currentCamera.Follow = thePlayerParent.transform;
        inBetweenCamera.Follow = thePlayerParent.transform;

        theCharacterAnimator = thePlayerCharacter.GetComponent<Animator>();


        Debug.Log("spawnujem enemya sa pozicije " + spawningStartNumber);

        // Each enemy takes the next list entry. The increments between the spawns leave
        // spawningStartNumber 4 past its starting value.
        GameObject enemy1 =  Instantiate(newTournamentList.newtournamentModels[spawningStartNumber].enemyModel);
        enemyName5.text = newTournamentList.newtournamentModels[spawningStartNumber].enemyName;

        enemy1.transform.parent = enemyParent1.transform;

        enemy1.transform.localPosition = new Vector3(0.55f, 0f, -6f);
        enemy1.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
        enemy1.transform.localScale = new Vector3(-1, 1, 1);
        enemy1.SetActive(true);
 
        spawningStartNumber++;



        GameObject enemy2 = Instantiate(newTournamentList.newtournamentModels[spawningStartNumber].enemyModel);
        enemyName4.text = newTournamentList.newtournamentModels[spawningStartNumber].enemyName;

        enemy2.transform.parent = enemyParent2.transform;

        enemy2.transform.localPosition = new Vector3(0.55f, 0f, -6f);
        enemy2.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
        enemy2.transform.localScale = new Vector3(-1, 1, 1);
        enemy2.SetActive(true);


        spawningStartNumber++;


        GameObject enemy3 = Instantiate(newTournamentList.newtournamentModels[spawningStartNumber].enemyModel);
        enemyName3.text = newTournamentList.newtournamentModels[spawningStartNumber].enemyName;


        enemy3.transform.parent = enemyParent3.transform;

        enemy3.transform.localPosition = new Vector3(0.55f, 0f, -6f);
        enemy3.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
        enemy3.transform.localScale = new Vector3(-1, 1, 1);
        enemy3.SetActive(true);


        spawningStartNumber++;

        GameObject enemy4 = Instantiate(newTournamentList.newtournamentModels[spawningStartNumber].enemyModel);
        enemyName2.text = newTournamentList.newtournamentModels[spawningStartNumber].enemyName;

        enemy4.transform.parent = enemyParent4.transform;

        enemy4.transform.localPosition = new Vector3(0.55f, 0f, -6f);
        enemy4.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
        enemy4.transform.localScale = new Vector3(-1, 1, 1);
        enemy4.SetActive(true);


        spawningStartNumber++;

        GameObject enemy5 = Instantiate(newTournamentList.newtournamentModels[spawningStartNumber].enemyModel);
        enemy5.transform.parent = enemyParent5.transform;

        enemy5.transform.localPosition = new Vector3(0.55f, 0f, -6f);
        enemy5.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
        enemy5.transform.localScale = new Vector3(-1, 1, 1);
        enemy5.SetActive(true);

        enemyName1.text = newTournamentList.newtournamentModels[spawningStartNumber].enemyName;

        // Enemies on stands 1 to 6 - position play Loose; for example, position 3 marks stands 1,
        // 2 and 3 as beaten. From position 4 down, the player's skin also plays Win.
        if (tournamentPosition < 6)
        {
            enemy1.GetComponent<Animator>().Play("Loose");
           
        }
        if (tournamentPosition < 5)
        {
            enemy2.GetComponent<Animator>().Play("Loose");
            theCharacterAnimator.Play("Win");
        }
        if (tournamentPosition < 4)
        {
            enemy3.GetComponent<Animator>().Play("Loose");
            theCharacterAnimator.Play("Win");
        }
        if (tournamentPosition < 3)
        {
            enemy4.GetComponent<Animator>().Play("Loose");
            theCharacterAnimator.Play("Win");
        }
        if(tournamentPosition < 2)
        {
            enemy5.GetComponent<Animator>().Play("Loose");
            theCharacterAnimator.Play("Win");
        }


        if(tournamentPosition != 6)
        {
            // This reads DefeatedEnemyPlayerController, which is set only for positions 1 to 5.
            // MoveUpstairs reaches its animating branch only at those positions.
            animDefeatedEnemyPlayerController = DefeatedEnemyPlayerController.GetComponent<Animator>();
            DefeatedEnemyPlayerController.transform.localRotation = Quaternion.Euler(0,-60,0);
        }



        // At position 6 the start camera stays on through StartCamOff's 1 s wait; otherwise the
        // in-between camera takes over at once. The reload follows about 1 + 1.5 + 2 = 4.5 s later
        // at position 6, and 1.5 + 0.75 + 2 = 4.25 s later otherwise.
        if (tournamentPosition == 6)
        {
            inBetweenCameraObject.SetActive(false);

            showCanvas = emojiCanvasEnemy5;
            nextEmojiCanvas = emojiCanvasEnemy5;

            showCanvas.SetActive(false);
            nextEmojiCanvas.SetActive(false);
            StartCoroutine("StartCamOff");

        }
        else
        {
            if (tournamentPosition != 6 )
            {
                showCanvas.SetActive(true);
            }
            inBetweenCameraObject.SetActive(true);
            startCam.SetActive(false);
            inBetweenCamera.enabled = true;
            currentCamera.enabled = false;
            StartCoroutine("MoveUp");

        }
        
    }

    // Update is called once per frame
    void Update()
    {

        // X replays the climb by hand without the defeated enemy's fall; T loads build index 0 at
        // once.
        if (Input.GetKeyDown(KeyCode.X))
        {
            animPlayerController.Play("Idle");
           
            PlayerAnimController.transform.localRotation = Quaternion.Euler(0, 0, 0);
            CanvasTournamentDefeated.SetActive(false);
            animPlayerController.Play("playerUpStairs");

            changeBackground.GetComponent<LerpColor>().ChangeColor();
            StartCoroutine("NextEnemy");
        }


        if (Input.GetKeyDown(KeyCode.T))
        {
          
            SceneManager.LoadScene(0);
        }
    }

   public void MoveUpstairs()
    {


        // At position 6 there is no defeated enemy to animate, so the scene only waits 2 s and
        // reloads.
        if (tournamentPosition == 6)
        {
            StartCoroutine("LoadLevel");
        }
        else
        {
            theCharacterAnimator.Play("IdleIt");
            animPlayerController.Play("Idle");
            animDefeatedEnemyPlayerController.Play("enemyFallDown");
            PlayerAnimController.transform.localRotation = Quaternion.Euler(0, 0, 0);
            DefeatedEnemyPlayerController.transform.localRotation = Quaternion.Euler(0, 0, 0);
            CanvasTournamentDefeated.SetActive(false);
            animPlayerController.Play("playerUpStairs");
            // Tells the LerpColor on changeBackground to fade to a new background colour while the
            // player climbs.
            changeBackground.GetComponent<LerpColor>().ChangeColor();
            StartCoroutine("NextEnemy");
        }

    }

    IEnumerator StartCamOff()
    {
        yield return new WaitForSeconds(1.0f);

        startCam.SetActive(false);
        inBetweenCameraObject.SetActive(false);
        theCharacterAnimator.Play("IdleIt");

        // At position 6 the emoji canvas of stand 1 is shown here, which is why MoveUp skips
        // showing its canvas for that position.
        if (tournamentPosition == 6)
        {
            nextEmojiCanvas = emojiCanvasEnemy1;
            nextEmojiCanvas.SetActive(true);
        }

        StartCoroutine("MoveUp");
    }

    IEnumerator MoveUp()
    {
        yield return new WaitForSeconds(1.5f);
        if(tournamentPosition != 6 )
        {
            nextEmojiCanvas.SetActive(true);
        }
        
        MoveUpstairs();

    }

    IEnumerator NextEnemy()
    {
        yield return new WaitForSeconds(0.75f);
        // Start chose CanvasTournamentNext as the canvas one number below the one it activated;
        // for example, position 5 activates canvasNextEnemy5 and shows canvasNextEnemy4 here.
        CanvasTournamentNext.SetActive(true);
      StartCoroutine("LoadLevel");
    }

    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(2f);
        // Build index 0 is loaded after every ladder visit, whatever the starting position.
        SceneManager.LoadScene(0);
    }
}
