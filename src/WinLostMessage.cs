using UnityEngine;
using TMPro;

public class WinLostMessage : MonoBehaviour
{
    public TextMeshProUGUI textField;
	string[] texts = { "Text1", "Text2", "TEXT THREE" };

	// Use this for initialization
	void Start()
	{
        // The integer overload excludes the maximum, so the index is 0 to 2.
        int random = Random.Range(0, texts.Length);
        textField.text = texts[random];
	}
	// Update is called once per frame
	void Update()
	{
		
	}
}
