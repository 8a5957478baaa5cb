using UnityEngine;

public class CanvasNames : MonoBehaviour
{
    public GameObject canvasCurrent;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

  public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            canvasCurrent.SetActive(true);
        }

    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            canvasCurrent.SetActive(false);
        }

    }

    public void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            canvasCurrent.SetActive(true);
        }

    }


}
