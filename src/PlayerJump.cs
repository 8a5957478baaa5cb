/*
 * Drives the player's tap-to-jump and smash on a Rigidbody. Trigger callbacks keep the grounded
 * and groundedNets flags current, and Update reads them on each mouse press to launch a jump, a
 * smash, or both. Start must run first, because it takes the smash trigger, the jump particles and
 * the win trophy from the shop manager's current character. Ball contact is passed to the
 * GameManager as touched or untouched. A smash turns the smash sphere collider on until
 * SmashBallDone turns it off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlayerJump : MonoBehaviour
{
    private Rigidbody rb;
    public int thrust;
    public int netsThrust;
    public GameObject smashTrigger;

    public int thrustMin;
    public int thrustMax;

    public int thrustMinDouble;
    public int thrustMaxDouble;

    public int netsThrustMin;
    public int netsThrustMax;

    public int maxJumps = 2;
    public bool grounded = true;

    /// <summary>
    /// True while inside a NetsArea trigger; together with grounded it makes a press smash as well
    /// as jump.
    /// </summary>
    public bool groundedNets;

    public ParticleSystem JumpEffect;

    public GameObject PlayerAnim;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        //necessary for legacy
        if(PlayerAnim == null)
        {
            // When no animator object was assigned, this falls back to the shop's current
            // character, so anim is set here only in that case.
            PlayerAnim = GameManager._theGamemanagerInstance._shopManager.currentCharacter;
            anim = PlayerAnim.GetComponent<Animator>();
        }

        smashTrigger = GameManager._theGamemanagerInstance._shopManager.currentCharacter.GetComponent<PlayerStuff>().SmashBallTrigger;
        GameManager._theGamemanagerInstance.winPlayerTrophy = GameManager._theGamemanagerInstance._shopManager.currentCharacter.GetComponent<PlayerStuff>().winTrophy;

        // The smash sphere starts off, so the ball can't be smashed until smashBall turns it on.
        smashTrigger.GetComponent<SphereCollider>().enabled = false;
        JumpEffect = GameManager._theGamemanagerInstance._shopManager.currentCharacter.GetComponent<PlayerStuff>().jumpParticle.GetComponent<ParticleSystem>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.other.CompareTag("Ball"))
        {
        }

    }

    void OnTriggerEnter(Collider other)
    {

        // In the doubleTapSmash cohort, landing also turns the smash collider off and resets
        // anim.speed to 1. NetsArea contacts are ignored there, so this branch never sets
        // groundedNets true.
        if (DalmevanSauce.GetPlayerCohort() == "doubleTapSmash")
        {
            if (other.CompareTag("Ground"))
            {
                grounded = true;
                smashTrigger.GetComponent<SphereCollider>().enabled = false;

                //necessary for legacy
                if (PlayerAnim == null)
                {
                    PlayerAnim = GameManager._theGamemanagerInstance._shopManager.currentCharacter;
                    anim = PlayerAnim.GetComponent<Animator>();
                }

                anim.speed = 1;
            }

            if (other.CompareTag("Ball"))
            {
                GameManager._theGamemanagerInstance.playerTouched = true;
                GameManager._theGamemanagerInstance.BallTouched();
            }
        }
        else
        {
            if (other.CompareTag("Ground"))
            {
                grounded = true;
            }

            if (other.CompareTag("NetsArea"))
            {
                groundedNets = true;
            }


            if (other.CompareTag("Ball"))
            {
                GameManager._theGamemanagerInstance.playerTouched = true;
                GameManager._theGamemanagerInstance.BallTouched();
            }
        }

    }

    void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Ground"))
        {
            grounded = false;
        }

        if (other.CompareTag("NetsArea"))
        {
            smashTrigger.GetComponent<SphereCollider>().enabled = false;
            groundedNets = false;
        }

        if (other.CompareTag("Ball"))
        {

            GameManager._theGamemanagerInstance.BallNotTouched();
            GameManager._theGamemanagerInstance.playerTouched = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Presses are ignored in the air, so a smash needs grounded as well as groundedNets.
        if (!grounded)
            return;

            if (Input.GetMouseButtonDown(0))
        {
            if (grounded)
            {
                anim.Play("Jump");
                smashTrigger.GetComponent<SphereCollider>().enabled = false;
                // Random.Range with ints excludes the upper bound, so thrustMin 10 and thrustMax
                // 15 give a thrust of 10 to 14.
                thrust = Random.Range(thrustMin, thrustMax);
                rb.AddForce(Vector3.up * thrust, ForceMode.Impulse);
                JumpEffect.Emit(40);
                GameManager._theGamemanagerInstance._audioManager.PlaySoundEffect("jumpSounds");
                GameManager._theGamemanagerInstance.IncreaseJumps();
            }
        }


        // This runs after the jump block in the same frame, so a press inside the nets area adds
        // the smash impulse on top of the jump impulse.
        if (Input.GetMouseButtonDown(0) && groundedNets)
        {
            smashBall();
        }
    }

    private void smashBall()
    {
        anim.Play("Smash");
        smashTrigger.GetComponent<SphereCollider>().enabled = true;
        netsThrust = Random.Range(netsThrustMin, netsThrustMax);
        rb.AddForce(Vector3.up * netsThrust, ForceMode.Impulse);
        Debug.Log("smash ball novi debug");
        GameManager._theGamemanagerInstance.IncreaseDollarAmount(1);
        StartCoroutine("SmashBallDone");
    }

    IEnumerator SmashBallDone()
    {
        // After 0.75 seconds the smash window closes; leaving the nets area, or landing in the
        // doubleTapSmash cohort, closes it sooner.
        yield return new WaitForSeconds(0.75f);
        anim.speed = 1f;
        smashTrigger.GetComponent<SphereCollider>().enabled = false;
    }
}
