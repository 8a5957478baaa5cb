/*
 * Holds references to a normal ball object and a fire ball object; it has no behaviour of its own.
 */
using UnityEngine;

public class BallConstantForce : MonoBehaviour
{
    public GameObject normalBall;
    public GameObject fireBall;
}
