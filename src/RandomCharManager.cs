/*
 * Plays a timed character-reveal intro. Start launches a chain of coroutines, and each one waits,
 * switches cameras or objects, then starts the next by name. The root, start and middle cameras
 * are turned off in that order, then the animation plays and the character, confetti and continue
 * button appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomCharManager : MonoBehaviour
{

    public GameObject MainCamColor;
    public GameObject ChangeBackground;
    public GameObject ContinueButton;
    public GameObject Confetties;
    public GameObject Canvases;

    public GameObject RootCam;
    public GameObject StartCam;
    public GameObject MiddleCam;

    public GameObject CharParent;
    public GameObject CharPlaceholder;

    public GameObject CharAnim;
    Animator animChar;

    // Start is called before the first frame update
    void Start()
    {
        // Color lerping stays off until CharAppear turns it back on at the reveal.
        MainCamColor.GetComponent<LerpColor>().enabled = false;
        animChar = CharAnim.GetComponent<Animator>();
        StartCoroutine("Intro");
    }

    IEnumerator Intro()
    {
        yield return new WaitForSeconds(0.25f);
        RootCam.SetActive(false);
        CharParent.SetActive(false);

        StartCoroutine("RootCamDone");
    }

    IEnumerator RootCamDone()
    {
        yield return new WaitForSeconds(1.5f);
        StartCam.SetActive(false);
        StartCoroutine("StartCamDone");
    }
    IEnumerator StartCamDone()
    {
        yield return new WaitForSeconds(0.8f);
        MiddleCam.SetActive(false);
        StartCoroutine("CharAnimStart");
    }
    IEnumerator CharAnimStart()
    {
        yield return new WaitForSeconds(0.25f);
        animChar.Play("randomChar");
        StartCoroutine("CharAppear");
    }

    IEnumerator CharAppear()
    {
        // The delays add up to 0.25 + 1.5 + 0.8 + 0.25 + 0.5 = 3.3 seconds from Start to this
        // reveal.
        yield return new WaitForSeconds(0.5f);
        MainCamColor.GetComponent<LerpColor>().enabled = true;
        Confetties.SetActive(true);
        CharPlaceholder.SetActive(false);
        CharParent.SetActive(true);
        Canvases.SetActive(false);
        ContinueButton.SetActive(true);
    }
}
