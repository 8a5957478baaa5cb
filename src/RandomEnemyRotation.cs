/*
 * Turns the object about its Y axis between two yaw angles. Triggers tagged RotateTo and
 * RotateBack set RotateMe, and Update eases the rotation toward to or from to match.
 */
using UnityEngine;

public class RandomEnemyRotation : MonoBehaviour
{
    Transform fromAngle;
    Transform toAngle;

    public GameObject RotateBackTrigger;

    public float to;
    public float from;

    public bool RotateMe;

    // Start is called before the first frame update
    void Start()
    {
        // The object starts at a yaw of -120 degrees, whatever from and to hold.
        transform.rotation = Quaternion.Euler(0, -120, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (RotateMe)
        {
            Quaternion mCurRot = transform.rotation;
            Quaternion mTarRot = Quaternion.Euler(0, to, 0);
            // The object turns at most 350 degrees per second and stops at the target, so a 120
            // degree swing takes about a third of a second.
            transform.rotation = Quaternion.RotateTowards(mCurRot, mTarRot, Time.deltaTime * 350);
        }

        if (!RotateMe)
        {
            Quaternion mCurRot = transform.rotation;
            Quaternion mTarRot = Quaternion.Euler(0, from, 0);
            transform.rotation = Quaternion.RotateTowards(mCurRot, mTarRot, Time.deltaTime * 350);
        }
    }


    public void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("RotateTo"))
        {
            RotateBackTrigger.SetActive(true);

        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("RotateTo"))
        {
            RotateMe = true;
        }
        if (other.CompareTag("RotateBack"))
        {
            RotateMe = false;
        }

    }
}
