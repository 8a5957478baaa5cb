using UnityEngine;

public class PositionMe : MonoBehaviour
{
    public Transform mytrans;
    // Start is called before the first frame update
    void Start()
    {

    }
}
