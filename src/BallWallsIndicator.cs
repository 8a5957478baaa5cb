/*
 * Reacts to the ball's collisions only while GameManager reports a match started. A Walls hit
 * switches the ball to its hit material and spawns a wall effect at the contact point, with a
 * light haptic and a bounce sound. A Player or Enemy hit spawns a hit effect, with a medium haptic
 * and a hit sound. Every branch then starts NormalMat, which restores material[0] and re-arms
 * HitBall after a short wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallWallsIndicator : MonoBehaviour
{
    public Transform showWallEffect;
    public Transform hitBallEffect;
    /// <summary>
    /// Index 0 is the normal look and index 1 the wall-hit look, so at least two entries are
    /// needed.
    /// </summary>
    public Material[] material;
    public Renderer ballMat;
    /// <summary>
    /// A Player or Enemy hit clears this, so further contacts are ignored until NormalMat sets it
    /// back 0.075 seconds later; wall hits neither check nor clear it.
    /// </summary>
    public bool HitBall = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {

        if(GameManager._theGamemanagerInstance.matchStarted == false)
        {
            return;
        }

        if (collision.collider.CompareTag("Walls"))
        {
            ballMat.sharedMaterial = material[1];
            ContactPoint contact = collision.contacts[0];
            // Turns the effect so that its back axis points along the surface normal at the
            // contact.
            Quaternion rot = Quaternion.FromToRotation(Vector3.back, contact.normal);
            Vector3 pos = contact.point;
            Instantiate(showWallEffect, pos, rot);

        GameManager._theGamemanagerInstance.StartLightImpactHaptic();

        GameManager._theGamemanagerInstance._audioManager.PlaySoundEffect("wallBounce");
        StartCoroutine("NormalMat");
        } 

        if (collision.collider.CompareTag("Player") && HitBall)
        {
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.forward, contact.normal);
            Vector3 pos = contact.point;
            Instantiate(hitBallEffect, pos, rot);
            GameManager._theGamemanagerInstance.StartMediumtImpactHaptic();
            HitBall = false;

        GameManager._theGamemanagerInstance._audioManager.PlaySoundEffect("normalHitBall");
        StartCoroutine("NormalMat");
        }

        if (collision.collider.CompareTag("Enemy") && HitBall)
        {
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.forward, contact.normal);
            Vector3 pos = contact.point;
            Instantiate(hitBallEffect, pos, rot);
            GameManager._theGamemanagerInstance.StartMediumtImpactHaptic();
            HitBall = false;

        GameManager._theGamemanagerInstance._audioManager.PlaySoundEffect("normalHitBall");
        StartCoroutine("NormalMat");
        }

    }
    IEnumerator NormalMat()
    {
        yield return new WaitForSeconds(0.075f);
        HitBall = true;
        ballMat.sharedMaterial = material[0];
    }


    void OnCollisionExit(Collision collision)
    {

    }
}
