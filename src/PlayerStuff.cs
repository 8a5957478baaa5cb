/*
 * Holds a player's object and transform references, set in the inspector; it has no behaviour of
 * its own.
 */
using UnityEngine;

public class PlayerStuff : MonoBehaviour
{
    public GameObject SmashBallTrigger;
    public GameObject winTrophy;
    public GameObject jumpParticle;
    public Transform hatsParent;
    public Transform glassesParent;
}
