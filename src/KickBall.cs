/*
 * Drives an enemy character that jumps at the ball. Trigger volumes track whether it stands on the
 * ground or near the net. A KickBall trigger, or 0.2 s of continuous ball contact, launches a
 * random upward impulse with a jump animation and particles. Ball triggers report touches to the
 * GameManager singleton. The trigger handlers and KickBallAwat do nothing until the match has
 * started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KickBall : MonoBehaviour
{
    Rigidbody rb;
    private bool isGrounded;
    public bool groundedNets;
    public int thrust;
    public int thrustMin, thrustMax;
    public ParticleSystem JumpEffect;
    public GameObject EnemyAnim;
    Animator anim;
    public bool collisionBall;
    public float collisiontime;
    public float enemyAirTime;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        anim = EnemyAnim.GetComponent<Animator>();

        List<Transform> children = new List<Transform>();
        // Passing true includes inactive children. If several are named JumpParticle the last one
        // found wins, and if none is found the inspector value stays.
        GetComponentsInChildren<Transform>(true, children);
        foreach (Transform t in children)
        {
            if (t.name == "JumpParticle")
            {
                JumpEffect = t.GetComponent<ParticleSystem>();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!GameManager._theGamemanagerInstance.matchStarted)
            return;

        if (other.CompareTag("Ground"))
        {
            isGrounded = true;

        }
        if (other.CompareTag("NetsArea"))
        {
            groundedNets = true;

        }


        if (other.CompareTag("KickBall"))
        {
  
            if (isGrounded == true)
            {
                anim.Play("Jump");
                // Integer Random.Range excludes thrustMax, so thrust runs from thrustMin to
                // thrustMax - 1.
                thrust = Random.Range(thrustMin, thrustMax);
                rb.AddForce(Vector3.up * thrust, ForceMode.Impulse);
                JumpEffect.Emit(40);

            }

        }


        if (other.CompareTag("Ball"))
        {
            // Entering the ball trigger marks a touch, and OnTriggerExit undoes both calls, so the
            // two handlers must stay paired.
            GameManager._theGamemanagerInstance.BallTouched();
            GameManager._theGamemanagerInstance.enemyTouched = true;
            Debug.Log("smtachovana lopt arazbijaj");
        }

        if (other.CompareTag("KickBall"))
        {
           // Smash needs both flags, which the Ground and NetsArea triggers set on enter and clear
           // on exit.
           if (isGrounded == true && groundedNets == true)
            {

                anim.Play("Smash");
                StartCoroutine("SmashTriggerDone");
            }

        }




    }



    void OnTriggerExit(Collider other)
    {
        if (!GameManager._theGamemanagerInstance.matchStarted)
            return;

        if (other.CompareTag("Ground"))
        {
            isGrounded = false;

        }

        if (other.CompareTag("NetsArea"))
        {
            groundedNets = false;
            

        }

        if (other.CompareTag("Ball"))
        {
            GameManager._theGamemanagerInstance.BallNotTouched();
            GameManager._theGamemanagerInstance.enemyTouched = false;
        }



    }

void OnCollisionExit(Collision collision)
    {
        if (collision.other.CompareTag("Ball"))
        {
            if (collisionBall == true)
                collisionBall = false;
        }

    }

    /// <summary>
    /// Continuous contact raises collisionBall, and Update turns it into a jump after 0.2 s.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.other.CompareTag("Ball"))
        {
            if (collisionBall == false)
                collisionBall = true;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.other.CompareTag("Ball"))
        {
            Debug.Log("#udarila lopta enemya kolizija lopte ");
            // In this cohort every ball collision calls DestroyIt on the court; unlike the
            // triggers, this handler does not check matchStarted.
            if (DalmevanSauce.GetPlayerCohort() == "crumblingCourts")
            {
                GameManager._theGamemanagerInstance._destroyCourt.DestroyIt();
            }
        }
    }

    void Update()
    {


        if (collisionBall == true)
        {

            // collisiontime resets only after a jump. If contact breaks at 0.15 s, the next
            // contact jumps after a further 0.05 s.
            collisiontime += Time.deltaTime;
            if (collisiontime >= 0.2f)
            {
                KickBallAwat();
                collisiontime = 0;
                collisionBall = false;
            }

        }
    }


    public void KickBallAwat()
    {
        if (!GameManager._theGamemanagerInstance.matchStarted)
            return;

        if (isGrounded == true)
        {
            anim.Play("Jump");
            thrust = Random.Range(thrustMin, thrustMax);
            rb.AddForce(Vector3.up * thrust, ForceMode.Impulse);
            JumpEffect.Emit(40);
        }

    }

    IEnumerator SmashTriggerDone()
    {
        yield return new WaitForSeconds(0.5f);

    }

}
