/*
 * Handles two ball reactions. Leaving a PlayerConstraint or EnemyConstraint trigger zeroes both
 * touch counters in GameManager, and striking a Player or Enemy turns the fire effect on or off by
 * impact speed.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{

    public ParticleSystem fireEffect;

    // Start is called before the first frame update
    void Start()
    {

    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerConstraint") || other.CompareTag("EnemyConstraint"))
        {
            GameManager._theGamemanagerInstance.playerTouches = 0;
            GameManager._theGamemanagerInstance.enemyTouches = 0;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Emission starts above 100 and stops below 80; a speed from 80 to 100, such as 90,
            // leaves it as it was.
            if (collision.relativeVelocity.magnitude > 100)
            {
                fireEffect.enableEmission = true;
            }
            if (collision.relativeVelocity.magnitude < 80)
            {
                fireEffect.enableEmission = false;
            }
        }

        if (collision.gameObject.CompareTag("Enemy"))
        {
            if (collision.relativeVelocity.magnitude > 100)
            {
                fireEffect.enableEmission = true;
            }
            if (collision.relativeVelocity.magnitude < 80)
            {
                fireEffect.enableEmission = false;
            }
        }
    }
}
