/*
 * Fills rows of emoji images with sprites picked at random from per-mood sprite arrays, then shows
 * an animated emoji panel. ShowEmoticons sets three player-side images and their three enemy-side
 * partners from the same index. It then activates and plays the player panel or the enemy panel,
 * depending on its argument. ShowEmoticonsPlayerWin runs only for the player, and its smiley
 * branches fill a separate set of three images. Both methods obey a GameManager debug switch that
 * suppresses emoji entirely, and both overwrite the three stored indices on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmojiManager : MonoBehaviour
{
    /// <summary>
    /// Sprite pools for each mood. Any pool a case draws from needs at least one sprite, since
    /// Random.Range(0, 0) returns 0 and indexing an empty array throws.
    /// </summary>
    public Sprite[] smileyEmoticons;
    public Sprite[] trollEmoticons;
    public Sprite[] positiveEmoticons;
    public Sprite[] richEmoticons;
    public Sprite[] angryEmoticons;

    /// <summary>
    /// Player-side images written by ShowEmoticons, each paired with the enemyposition image of the
    /// same number.
    /// </summary>
    public Image position1;
    public Image position2;
    public Image position3;

    /// <summary>
    /// Only the smiley branches of ShowEmoticonsPlayerWin fill these, one per slot: position4 for
    /// the first, position5 for the second and position6 for the third.
    /// </summary>
    public Image position4;
    public Image position5;
    public Image position6;

    /// <summary>
    /// Enemy-side partners, each set from the same random index as the matching player-side image.
    /// </summary>
    public Image enemyposition1;
    public Image enemyposition2;
    public Image enemyposition3;

    /// <summary>
    /// Random indices chosen for slots one to three. Each switch overwrites its slot's value, so
    /// after a call they hold that call's picks.
    /// </summary>
    private int position1ID;
    private int position2ID;
    private int position3ID;

    /// <summary>
    /// Animated panels; one of them is activated and played at the end of a call that gets past the
    /// early returns.
    /// </summary>
    public GameObject playerEmoticon;
    public GameObject enemyEmoticon;

    public string[] emoticonsType;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// player chooses which side to animate: true shows playerEmoticon and false shows
    /// enemyEmoticon. The sprites on both sides are refreshed either way.
    /// </summary>
    public void ShowEmoticons(bool player)
    {


        // With debug on and showSmile equal to 1, the call returns before any sprite changes or
        // panel activation; with debug off, showSmile is not read.
        if(GameManager._theGamemanagerInstance.isDebug == true)
        {
            if(GameManager._theGamemanagerInstance.showSmile == 1)
            {
                return;
            }
        }

        int x = Random.Range(0, emoticonsType.Length);
        int y = Random.Range(0, emoticonsType.Length);
        int z = Random.Range(0, emoticonsType.Length);

        // Each slot's mood name selects its switch case. Set to "angry" here, every slot takes the
        // angry case.
        string position1Set = "angry";
        string position2Set = "angry";
        string position3Set = "angry";

        // Each case picks an index within its pool's length and applies that index to both the
        // player image and the enemy image of slot one. A mood name with no matching case falls to
        // the default, which uses the smiley pool.
        switch (position1Set)
        {
                        case "smiley":
                            position1ID = Random.Range(0, smileyEmoticons.Length);
                            position1.sprite = smileyEmoticons[position1ID];
                            enemyposition1.sprite = smileyEmoticons[position1ID];
                            break;
                        case "troll":
                            position1ID = Random.Range(0, trollEmoticons.Length);
                            position1.sprite = trollEmoticons[position1ID];
                            enemyposition1.sprite = trollEmoticons[position1ID];
                            break;
                        case "positive":
                            position1ID = Random.Range(0, positiveEmoticons.Length);
                            position1.sprite = positiveEmoticons[position1ID];
                            enemyposition1.sprite = positiveEmoticons[position1ID];
                            break;
                        case "rich":
                            position1ID = Random.Range(0, richEmoticons.Length);
                            position1.sprite = richEmoticons[position1ID];
                            enemyposition1.sprite = positiveEmoticons[position1ID];
                            break;
                        // With four angry sprites, for example, Random.Range(0, 4) yields 0 to 3,
                        // and both slot-one images get that sprite.
                        case "angry":
                            position1ID = Random.Range(0, angryEmoticons.Length);
                            position1.sprite = angryEmoticons[position1ID];
                            enemyposition1.sprite = angryEmoticons[position1ID];
                            break;
                        default:
                            position1ID = Random.Range(0, smileyEmoticons.Length);
                            position1.sprite = smileyEmoticons[position1ID];
                            enemyposition1.sprite = smileyEmoticons[position1ID];
                            break;
                       
        }
        // Slot two follows the same selection with its own draw.
        switch (position2Set)
        {
                        case "smiley":
                            position2ID = Random.Range(0, smileyEmoticons.Length);
                            position2.sprite = smileyEmoticons[position2ID];
                            enemyposition2.sprite = smileyEmoticons[position2ID];
                            break;
                        case "troll":
                            position2ID = Random.Range(0, trollEmoticons.Length);
                            position2.sprite = trollEmoticons[position2ID];
                            enemyposition2.sprite = trollEmoticons[position2ID];
                            break;
                        case "positive":
                            position2ID = Random.Range(0, positiveEmoticons.Length);
                            position2.sprite = positiveEmoticons[position2ID];
                            enemyposition2.sprite = positiveEmoticons[position2ID];
                            break;
                        case "rich":
                            position2ID = Random.Range(0, richEmoticons.Length);
                            position2.sprite = richEmoticons[position2ID];
                            enemyposition2.sprite = richEmoticons[position2ID];
                            break;
                        case "angry":
                            position2ID = Random.Range(0, angryEmoticons.Length);
                            position2.sprite = angryEmoticons[position2ID];
                            enemyposition2.sprite = angryEmoticons[position2ID];
                            break;
                        default:
                            position2ID = Random.Range(0, smileyEmoticons.Length);
                            position2.sprite = smileyEmoticons[position2ID];
                            enemyposition2.sprite = smileyEmoticons[position2ID];
                            break;
                        
        }
        // Slot three draws independently as well, so all three slots can end up showing the same
        // sprite.
        switch (position3Set)
        {
                        case "smiley":
                            position3ID = Random.Range(0, smileyEmoticons.Length);
                            position3.sprite = smileyEmoticons[position3ID];
                            enemyposition3.sprite = smileyEmoticons[position3ID];
                            break;
                        case "troll":
                            position3ID = Random.Range(0, trollEmoticons.Length);
                            position3.sprite = trollEmoticons[position3ID];
                            enemyposition3.sprite = trollEmoticons[position3ID];
                            break;
                        case "positive":
                            position3ID = Random.Range(0, positiveEmoticons.Length);
                            position3.sprite = positiveEmoticons[position3ID];
                            enemyposition3.sprite = positiveEmoticons[position3ID];
                            break;
                        case "rich":
                            position3ID = Random.Range(0, richEmoticons.Length);
                            position3.sprite = richEmoticons[position3ID];
                            enemyposition3.sprite = richEmoticons[position3ID];
                            break;
                        case "angry":
                            position3ID = Random.Range(0, angryEmoticons.Length);
                            position3.sprite = angryEmoticons[position3ID];
                            enemyposition3.sprite = angryEmoticons[position3ID];
                            break;
                        default:
                            position3ID = Random.Range(0, smileyEmoticons.Length);
                            position3.sprite = smileyEmoticons[position3ID];
                            enemyposition3.sprite = smileyEmoticons[position3ID];
                            break;
                        
        }

        // The panel is activated before Play so that its Animator is enabled when the animation
        // starts; the other side's panel is left as it was.
        if (player)
        {
            playerEmoticon.SetActive(true);
            playerEmoticon.GetComponent<Animator>().Play(0);
        }
        else
        {
            enemyEmoticon.SetActive(true);
            enemyEmoticon.GetComponent<Animator>().Play(0);
        }
    }

    /// <summary>
    /// Winner-only variant: it returns at once unless player is true, and past the debug gate it
    /// ends by showing playerEmoticon. enemyEmoticon is not touched.
    /// </summary>
    public void ShowEmoticonsPlayerWin(bool player)
    {
        if (player == false) return;

        // Same debug gate as in ShowEmoticons, checked after the player test.
        if (GameManager._theGamemanagerInstance.isDebug == true)
        {
            if (GameManager._theGamemanagerInstance.showSmile == 1)
            {
                return;
            }
        }

        int x = Random.Range(0, emoticonsType.Length);
        int y = Random.Range(0, emoticonsType.Length);
        int z = Random.Range(0, emoticonsType.Length);

        // Set to "smiley", so each slot goes to its smiley case. That case writes only position4,
        // position5 or position6 and leaves the enemy images alone.
        string position1Set = "smiley";
        string position2Set = "smiley";
        string position3Set = "smiley";

        switch (position1Set)
        {
            // Slot one's pick lands in position4, not position1; position1ID still records the
            // index.
            case "smiley":
                position1ID = Random.Range(0, smileyEmoticons.Length);
                position4.sprite = smileyEmoticons[position1ID];                
                break;
            // The non-smiley cases write the position1 and enemyposition1 pair, as ShowEmoticons
            // does.
            case "troll":
                position1ID = Random.Range(0, trollEmoticons.Length);
                position1.sprite = trollEmoticons[position1ID];
                enemyposition1.sprite = trollEmoticons[position1ID];
                break;
            case "positive":
                position1ID = Random.Range(0, positiveEmoticons.Length);
                position1.sprite = positiveEmoticons[position1ID];
                enemyposition1.sprite = positiveEmoticons[position1ID];
                break;
            case "rich":
                position1ID = Random.Range(0, richEmoticons.Length);
                position1.sprite = richEmoticons[position1ID];
                enemyposition1.sprite = positiveEmoticons[position1ID];
                break;
            case "angry":
                position1ID = Random.Range(0, angryEmoticons.Length);
                position1.sprite = angryEmoticons[position1ID];
                enemyposition1.sprite = angryEmoticons[position1ID];
                break;
            // A mood name with no matching case falls back to the smiley pool, but writes the
            // position1 pair rather than position4.
            default:
                position1ID = Random.Range(0, smileyEmoticons.Length);
                position1.sprite = smileyEmoticons[position1ID];
                enemyposition1.sprite = smileyEmoticons[position1ID];
                break;

        }
        switch (position2Set)
        {
            case "smiley":
                position2ID = Random.Range(0, smileyEmoticons.Length);
                // Slot two's smiley pick goes to position5.
                position5.sprite = smileyEmoticons[position2ID];
                break;
            case "troll":
                position2ID = Random.Range(0, trollEmoticons.Length);
                position2.sprite = trollEmoticons[position2ID];
                enemyposition2.sprite = trollEmoticons[position2ID];
                break;
            case "positive":
                position2ID = Random.Range(0, positiveEmoticons.Length);
                position2.sprite = positiveEmoticons[position2ID];
                enemyposition2.sprite = positiveEmoticons[position2ID];
                break;
            case "rich":
                position2ID = Random.Range(0, richEmoticons.Length);
                position2.sprite = richEmoticons[position2ID];
                enemyposition2.sprite = richEmoticons[position2ID];
                break;
            case "angry":
                position2ID = Random.Range(0, angryEmoticons.Length);
                position2.sprite = angryEmoticons[position2ID];
                enemyposition2.sprite = angryEmoticons[position2ID];
                break;
            default:
                position2ID = Random.Range(0, smileyEmoticons.Length);
                position2.sprite = smileyEmoticons[position2ID];
                enemyposition2.sprite = smileyEmoticons[position2ID];
                break;

        }
        switch (position3Set)
        {
            case "smiley":
                position3ID = Random.Range(0, smileyEmoticons.Length);
                // Slot three's smiley pick goes to position6.
                position6.sprite = smileyEmoticons[position3ID];
                break;
            case "troll":
                position3ID = Random.Range(0, trollEmoticons.Length);
                position3.sprite = trollEmoticons[position3ID];
                enemyposition3.sprite = trollEmoticons[position3ID];
                break;
            case "positive":
                position3ID = Random.Range(0, positiveEmoticons.Length);
                position3.sprite = positiveEmoticons[position3ID];
                enemyposition3.sprite = positiveEmoticons[position3ID];
                break;
            case "rich":
                position3ID = Random.Range(0, richEmoticons.Length);
                position3.sprite = richEmoticons[position3ID];
                enemyposition3.sprite = richEmoticons[position3ID];
                break;
            case "angry":
                position3ID = Random.Range(0, angryEmoticons.Length);
                position3.sprite = angryEmoticons[position3ID];
                enemyposition3.sprite = angryEmoticons[position3ID];
                break;
            default:
                position3ID = Random.Range(0, smileyEmoticons.Length);
                position3.sprite = smileyEmoticons[position3ID];
                enemyposition3.sprite = smileyEmoticons[position3ID];
                break;

        }


        // Activated before Play so that the Animator runs; this happens on every call that passes
        // both early returns.
        playerEmoticon.SetActive(true);
        playerEmoticon.GetComponent<Animator>().Play(0);
    }
}
