/*
 * Runs a timed hand-off to the next opponent as a chain of coroutines, each starting the next by
 * name. After 2 s the three hinge motors spin and the next camera turns on. After another 0.25 s
 * the motors stop and the next level name and emoji appear. After 3 s more a fade starts, and 0.4
 * s after that the scene reloads, about 5.65 s after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TournamentScript : MonoBehaviour
{

    public GameObject NextLevelName;
    public GameObject NextEmoji;
    public GameObject NextCam;
    public GameObject NextCanvas;
    public HingeJoint CurrentPlayer;
    public HingeJoint NextPlayer;
    public HingeJoint UpcomingPlayer;
    public GameObject changeBackground;
    public GameObject FadeOut;
    public LoadScene InstantLoadScene;

    /// <summary>
    /// The three joint fields are overwritten from tagged objects here, replacing any Inspector
    /// values; a missing tag makes FindWithTag return null and GetComponent throw.
    /// </summary>
    void Start()
    {
        changeBackground.GetComponent<LerpColor>().ChangeColor();
        CurrentPlayer = GameObject.FindWithTag("MotorHindgeCurrent").GetComponent<HingeJoint>();
        NextPlayer = GameObject.FindWithTag("MotorHindge").GetComponent<HingeJoint>();
        UpcomingPlayer = GameObject.FindWithTag("MotorHindgeUpcoming").GetComponent<HingeJoint>();

        GameManager._theGamemanagerInstance.StartLightImpactHaptic();

        // Coroutines are started by string name, so renaming any of these methods without updating
        // its string silently ends the chain.
        StartCoroutine("TriggerHindgeMotor");
    }

    IEnumerator TriggerHindgeMotor()
    {
        yield return new WaitForSeconds(2);
        changeBackground.GetComponent<LerpColor>().ChangeColor();
        CurrentPlayer.useMotor = true;
        NextPlayer.useMotor = true;
        UpcomingPlayer.useMotor = true;

        NextCam.SetActive(true);

        GameManager._theGamemanagerInstance.StartLightImpactHaptic();

        StartCoroutine("GoToNextPlayer");
    }

    IEnumerator GoToNextPlayer()
    {
        yield return new WaitForSeconds(0.25f);
        CurrentPlayer.useMotor = false;
        NextPlayer.useMotor = false;
        UpcomingPlayer.useMotor = false;

        NextLevelName.SetActive(true);
        NextEmoji.SetActive(true);

        StartCoroutine("AutoNextScene");
    }

    IEnumerator AutoNextScene()
    {
        yield return new WaitForSeconds(3f);
        FadeOut.SetActive(true);
        StartCoroutine("FadeOutScreen");
    }
    
    IEnumerator FadeOutScreen()
    {
        yield return new WaitForSeconds(0.4f);
        GameManager._theGamemanagerInstance.StartLightImpactHaptic();
        InstantLoadScene.InstantReload();
    }
}
