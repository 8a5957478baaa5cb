/*
 * Turns every button in one inspector-assigned array on or off together through each object's
 * active state. An empty array does nothing.
 */
using UnityEngine;

public class ShopMenu : MonoBehaviour
{
    public GameObject[] customCharacterButtons;

    public void ShowCustomCharacterButtons()
    {
        foreach (GameObject button in customCharacterButtons)
        {
            button.SetActive(true);
        }
    }

    public void HideCustomCharacterButtons()
    {
        foreach (GameObject button in customCharacterButtons)
        {
            button.SetActive(false);
        }
    }
}
