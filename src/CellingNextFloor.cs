using UnityEngine;

public class CellingNextFloor : MonoBehaviour
{
    public GameObject cellingCollider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            cellingCollider.SetActive(true);
        }
    }

}
