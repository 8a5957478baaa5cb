/*
 * Calls IncreaseScore for playerID on the first Ball entry only, because scored then blocks later
 * entries.
 */
using UnityEngine;

public class ScorePoint : MonoBehaviour
{
    public int playerID;
    public bool scored;
    private void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Ball") && !scored)
        {
            GameManager._theGamemanagerInstance.IncreaseScore(playerID);
            scored = true;
        }


    }
}
