using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
    public GameObject CameraPlayerSide;
    public GameObject CameraEnemySide;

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
       if(other.CompareTag("Ball"))
        {
            CameraPlayerSide.SetActive(true);
            CameraEnemySide.SetActive(false);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            CameraPlayerSide.SetActive(false);
            CameraEnemySide.SetActive(true);
        }
    }
}
