using UnityEngine;

public class Fatality : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            Time.timeScale = 0.2f;

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
