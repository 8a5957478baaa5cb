/*
 * Shows enemySmash while this object's trigger overlaps a NetsArea-tagged collider and hides it on
 * exit. The exit of any one such collider hides it.
 */
using UnityEngine;

public class EnemySmashTrigger : MonoBehaviour
{

    public GameObject enemySmash;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("NetsArea"))
        {
            enemySmash.SetActive(true);
            
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("NetsArea"))
        {
            enemySmash.SetActive(false);
          
        }
    }
}
