using System.Collections.Generic;
using UnityEngine;

public class UnhideBandages : MonoBehaviour
{

    void Start()
    {
    }

    public void ShowBandage()
    {

        //get an array of child transform components
        List<Transform> children = new List<Transform>();
        // The list also holds this object's own transform. Name matching is exact.
        GetComponentsInChildren<Transform>(true, children); //the true makes GetComponentsInChildren also include inactive children

        foreach (Transform t in children)
        { //"t" for "transform"
            if (t.name == "Bandage01" || t.name == "Bandage02")
            {
                t.gameObject.SetActive(true);
            }
        }
    }
}
