/*
 * Shows a random emoji sprite and a separately picked random message whenever ChangeEmoji is
 * called.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class RandomEmoji : MonoBehaviour
{

    public Sprite[] emojis;
    public Image emojiImage;

    public string[] randomMessageText;
    public TextMeshProUGUI randomMessage;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void ChangeEmoji()
    {
        // Integer Random.Range excludes the upper bound, so the index stays inside each non-empty
        // array.
        emojiImage.sprite = emojis[Random.Range(0, emojis.Length)];
        randomMessage.text = randomMessageText[Random.Range(0, randomMessageText.Length)];
    }

}
