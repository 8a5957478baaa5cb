using UnityEngine;

public class CourtDestruction : MonoBehaviour
{
    public GameObject normalCourt;
    public GameObject destroyedCourtLow;
    public bool destroyedActive;

    // Start is called before the first frame update
    void Start()
    {
        normalCourt.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball") && destroyedActive == false)
        {
            normalCourt.SetActive(false);
            destroyedCourtLow.SetActive(true);
            Debug.Log("Low je aktivan");
            destroyedActive = true;
        }
    }
   

}
