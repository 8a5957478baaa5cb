/*
 * Launches the object in a random direction by setting its Rigidbody velocity once in Start.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class RandomForce : MonoBehaviour
{
    public float upForce = 1f;
    public float sideForce = .1f;

    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        // These are integer ranges: x and z fall in -200..199 and y in 50..299, so the launch
        // always rises.
        float x = Random.Range(-200, 200);
        float y = Random.Range(50, 300);
        float z = Random.Range(-200, 200);

        Vector3 forceToAdd = new Vector3(x, y, z);

        GetComponent<Rigidbody>().velocity = forceToAdd;
    }



}
