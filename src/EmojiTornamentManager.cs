/*
 * On start, fills three images with sprites drawn independently at random from smileyEmoticons, so
 * the same sprite can repeat. The array must be non-empty, or indexing fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmojiTornamentManager : MonoBehaviour
{
    public Sprite[] smileyEmoticons;

    public Image position1;
    public Image position2;
    public Image position3;

    private int position1ID;
    private int position2ID;
    private int position3ID;

   
    // Start is called before the first frame update
    void Start()
    {
        position1ID = Random.Range(0, smileyEmoticons.Length);
        position1.sprite = smileyEmoticons[position1ID];

        position2ID = Random.Range(0, smileyEmoticons.Length);
        position2.sprite = smileyEmoticons[position2ID];

        position3ID = Random.Range(0, smileyEmoticons.Length);
        position3.sprite = smileyEmoticons[position3ID];

    }


}
