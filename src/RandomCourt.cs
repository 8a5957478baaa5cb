/*
 * Swaps the default court for the objectPool entry chosen by index.
 */
using UnityEngine;

public class RandomCourt : MonoBehaviour
{
    public GameObject[] objectPool;
    private int currentIndex = 0;
    public GameObject defaultCourt;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void NewRandomCourt(int index)
    {
        // Only an index past the end wraps to 0: with three courts, index 3 shows court 0.
        if (index >= objectPool.Length)
            index = 0;

        defaultCourt.SetActive(false);
        objectPool[index].SetActive(true);
    }


    public void NewCourt(int index)
    {
        Debug.Log("loadujem index terena " + index);
        if (index >= objectPool.Length)
        {   
            index = 0;
            // Also stores 0 under courtIndex in PlayerPrefs.
            PlayerPrefs.SetInt("courtIndex", 0);
        }

        defaultCourt.SetActive(false);
        objectPool[index].SetActive(true);
    }


}
