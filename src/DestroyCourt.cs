/*
 * Swaps the current court for its broken version in slow motion and moves the play area down onto
 * the court below. DestroyIt is the gated entry point. Once it commits, DestroyCourtDone restores
 * normal time, relocates the pointer, camera collider and canvases, and starts HideUpperCourt to
 * clear the upper court's nets, crowd and referee. The X key runs the swap without any gates, and
 * C turns on cameraDollyTrack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DestroyCourt : MonoBehaviour
{
    public GameObject currentCourt;
    public GameObject breakedCourt;
    public GameObject nextCourt;
    public GameObject crowd;
    public GameObject referee;
    public GameObject netsCrumbleDown;
    public GameObject playerField;
    public GameObject enemyField;
    public GameObject smashPoint;
    public GameObject nets;
    public GameObject pointerFollow;
    public GameObject cameraCollider;
    public GameObject canvasMessage;
    public GameObject canvasScore;
    public GameObject cameraDollyTrack;

    /// <summary>
    /// destroyed latches true once DestroyIt passes its gates, which allows one destruction;
    /// ballSmatchedHard must be true for DestroyIt to go on.
    /// </summary>
    public bool destroyed;
    public bool ballSmatchedHard;

    // Start is called before the first frame update
    void Start()
    {
        destroyed = false;
        ballSmatchedHard = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Skips every DestroyIt gate and leaves netsCrumbleDown and inDestruction untouched.
        if (Input.GetKeyDown(KeyCode.X))
        {
            Time.timeScale = 0.3f;
            currentCourt.SetActive(false);
            breakedCourt.SetActive(true);
            nextCourt.SetActive(true);
            canvasScore.SetActive(false);
            playerField.transform.position = new Vector3(21.19f, -56f, 0);
            enemyField.transform.position = new Vector3(-31.81f, -56f, 0);
            nets.transform.position = new Vector3(-5.42f, -41f, 0.12f);
            smashPoint.transform.position = new Vector3(0, -40, 0);
            StartCoroutine("DestroyCourtDone");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            cameraDollyTrack.SetActive(true);
        }
    }

    public void DestroyIt()
    {
        if(DalmevanSauce.GetPlayerCohort() == "crumblingCourts")
        {
            if (destroyed) return;

            if(ballSmatchedHard == false) return;

            if(GameManager._theGamemanagerInstance.gameStarted == false) return;

            // Integer Random.Range excludes its upper bound, so this is 0 or 1, an even chance.
            int randomDestroy = Random.Range(0, 2);
            Debug.Log("random broj je " + randomDestroy);
            // Set whatever the roll, so a roll of 0 still uses up the one chance.
            destroyed = true;
            if (randomDestroy == 1)
            {

                // InDistruction clears this after 0.1 scaled seconds, which is about 0.33 real
                // seconds at timeScale 0.3.
                GameManager._theGamemanagerInstance.inDestruction = true;
                Time.timeScale = 0.3f;
                currentCourt.SetActive(false);
                breakedCourt.SetActive(true);
                nextCourt.SetActive(true);
                canvasScore.SetActive(false);
                netsCrumbleDown.SetActive(true);



                playerField.transform.position = new Vector3(21.19f, -56.075f, 0);
                enemyField.transform.position = new Vector3(-31.81f, -56.075f, 0);
                nets.transform.position = new Vector3(-5.42f, -41f, 0.12f);
                smashPoint.transform.position = new Vector3(0, -40, 0);
                StartCoroutine("InDistruction");
                StartCoroutine("DestroyCourtDone");
            }

        }

    }

    IEnumerator DestroyCourtDone()
    {
        // Realtime wait of 1.5 real seconds; a scaled 1.5 s at timeScale 0.3 would take 5 real
        // seconds.
        yield return new WaitForSecondsRealtime(1.5f);
        Time.timeScale = 1f;
        pointerFollow.transform.position = new Vector3(transform.position.x, -41f, transform.position.z);
        cameraCollider.transform.position = new Vector3(0, -35, -60);
        canvasMessage.transform.position = new Vector3(-4.04f, -24f, 8.98f);
        canvasScore.transform.position = new Vector3(2.3f, -21f, 12.29f);
        canvasScore.SetActive(true);
        StartCoroutine("HideUpperCourt");
    }

    IEnumerator InDistruction()
    {
        yield return new WaitForSeconds(0.1f);
        GameManager._theGamemanagerInstance.inDestruction = false;
    }

    IEnumerator HideUpperCourt()
    {
        // timeScale is back to 1 here, so this is 0.75 s of normal time.
        yield return new WaitForSeconds(0.75f);
        netsCrumbleDown.SetActive(false);
        crowd.SetActive(false);
        referee.SetActive(false);

    }
}
