/*
 * Handles a one-button jump and a mid-air smash. A press while grounded applies a random upward
 * impulse, and a press while airborne plays the Smash animation and activates the smash trigger
 * object. Trigger callbacks track the grounded flag and report ball contact to the GameManager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlayerJumpDoubleTap : MonoBehaviour
{
    private Rigidbody rb;
    public int thrust;
    public int netsThrust;
    public GameObject smashTrigger;

    public int thrustMin;
    public int thrustMax;

    public int netsThrustMin;
    public int netsThrustMax;

    public bool grounded = true;

    public bool groundedNets;

    public ParticleSystem JumpEffect;

    public GameObject PlayerAnim;
    Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // PlayerAnim must be assigned before Start, since the animator is read only from it.
        anim = PlayerAnim.GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Ground"))
        {
            grounded = true;
            // Both landing and leaving the ground hide the smash trigger, so it stays active only
            // from an airborne press until the next ground contact.
            smashTrigger.SetActive(false);
        }

        if (other.CompareTag("Ball"))
        {
            GameManager._theGamemanagerInstance.playerTouched = true;
            GameManager._theGamemanagerInstance.BallTouched();
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Ground"))
        {
            smashTrigger.SetActive(false);
            grounded = false;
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
        if (Input.GetMouseButtonDown(0))
        {
            if (grounded)
            {
                anim.Play("Jump");
                smashTrigger.SetActive(false);
                // The upper bound is exclusive for ints, so thrustMax itself is never chosen.
                thrust = Random.Range(thrustMin, thrustMax);
                rb.AddForce(Vector3.up * thrust, ForceMode.Impulse);
                JumpEffect.Emit(40);
                GameManager._theGamemanagerInstance._audioManager.PlaySoundEffect("jumpSounds");
            }
            else if (grounded == false)
            {
                anim.Play("Smash");
                smashTrigger.SetActive(true);
            }
        }

    }
}
