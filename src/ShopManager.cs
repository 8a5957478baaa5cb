/*
 * Drives a cosmetics shop for character skins, a custom character with hats and glasses, and ball
 * skins. Each kind is a public list whose unlock state is mirrored in PlayerPrefs under keys
 * ending in the item index. Start loads that state through SetupModels, spawns the saved choices,
 * and SetupButtons decides which select, selected, unlock, video or paid buttons show. Browsing
 * methods preview an item and record it in a next* field; select, rewarded-video and currency
 * paths then write it to prefs, update memory and rerun SetupModels and SetupButtons. Index 0 of
 * skinModels stands for the custom character, whose model and name come from customSkinModels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Variants of the custom character. The variant is chosen by currentCustomCharacterSkin, saved
    /// under the pref of the same name, and spawned whenever the character index is 0.
    /// </summary>
    public List<CustomSkinInfo> customSkinModels = new List<CustomSkinInfo>();
    /// <summary>
    /// Scratch list that WathedVideoForRandomCharacterUnlock clears and refills with the index of
    /// every locked skinModels entry before drawing one at random.
    /// </summary>
    public List<RandomRewarCustomSkins> availableSkins = new List<RandomRewarCustomSkins>();


    [Header("Custom Hat Settings")]
    public List<CustomHatsInfo> customHatsModels = new List<CustomHatsInfo>();

    [Header("Custom Glasses Settings")]
    public List<CustomGlassesInfo> customGlassesModels = new List<CustomGlassesInfo>();
    /// <summary>
    /// Character skins. Entry i's state is stored under needToUnlock, unlockType, unlockRuleText
    /// and skinCurrencyUnlock with i appended. Entry 0's model and name are never used, because
    /// index 0 spawns a customSkinModels variant, but its flags still drive the character buttons.
    /// </summary>
    public List<ShopSkinsInfo> skinModels = new List<ShopSkinsInfo>();
    /// <summary>
    /// When true, Start only shows the saved character under randomParent and skips loading lists,
    /// balls and buttons.
    /// </summary>
    public bool randomScene;
    public GameObject randomParent;
    /// <summary>
    /// Output of IsTHereSkinForRv: how many skinModels entries are still locked when it last ran.
    /// </summary>
    public int count;
    public ShopMenu _shopMenu;

    [Space(10f)]
    [Header("Ball Settings")]
    public List<BallInfo> ballSkins = new List<BallInfo>();

    /// <summary>
    /// Whole seconds since the Unix epoch from the last GetTime call. Update also reuses it as
    /// scratch space when shifting the saved start time.
    /// </summary>
    int currentDate;
    /// <summary>
    /// The saved firstTime value as read by GetTime; 0 there means no start time has been stored
    /// yet.
    /// </summary>
    int oldDate;
    /// <summary>
    /// Seconds between the saved first time and now. Day cases in SetupModels and SetupProgress
    /// call GetTime right before reading it, so it is always fresh where it is compared.
    /// </summary>
    int diference;

    [Header("Custom Settings")]
    public int currentCustomCharacterSkin;
    public int nextCustomCharacterSkin;
    public int currentCustomHat;
    public int nextCustomHat;
    public int currentCustomGlasses;
    public int nextCustomGlasses;
    /// <summary>
    /// Each item kind has one set of button objects: select, selected marker, unlock, watch video
    /// and, for most kinds, a paid unlock. SetupButtons and the Next methods switch each set as a
    /// group.
    /// </summary>
    public GameObject selectcustomSkinModelsButton;
    public GameObject selectedcustomSkinModelsButton;
    public GameObject unlockButtoncustomSkinModels;
    /// <summary>
    /// Paid unlock buttons show only for CurrencyUnlock items. The price text beside them is the
    /// rule text plus the price formatted with C0.
    /// </summary>
    public GameObject unlockButtonCharacterSkinModelsPaid;
    public GameObject unlockButtonHatModelsPaid;
    public GameObject unlockButtonGlassesModelsPaid;


    public GameObject unlockButtonBallModelsPaid;


    public GameObject watchRVBallcustomSkinModels;
    public Text unlockRuleTextcustomSkinModels;
    public Text watchVideoTextcustomSkinModels;
    public Text selectTextcustomSkinModels;
    public Text progressionTextcustomSkinModels;

    public GameObject selectcustomHatsModelsButton;
    public GameObject selectedcustomHatsModelsButton;
    public GameObject unlockButtoncustomHatsModels;
    public GameObject watchRVcustomHatsModelsButton;
    public Text unlockRuleTextcustomHatsModels;
    public Text watchVideoTextcustomHatsModels;
    public Text selectTextcustomHatsModels;
    public Text progressionTextcustomHatsModels;

    /// <summary>
    /// Holds a hat's rule text followed by its price; NextHat and SetupButtons fill it.
    /// </summary>
    public Text unlockDollarsHatsDescription;

    public GameObject selectcustomGlassesModelsButton;
    public GameObject selectedcustomGlassesModelsButton;
    public GameObject unlockButtoncustomGlassesModels;
    public GameObject watchRVcustomGlassesModelsButton;
    public Text unlockRuleTextcustomGlassesModels;
    public Text watchVideoTextcustomGlassesModels;
    public Text selectTextcustomGlassesModels;
    public Text progressionTextcustomGlassesModels;

    public Text unlockDollarsGlassesDescription;




    [Space(10f)]
    [Header("Character Settings")]
    public int currentCharaterSkin;
    public int nextCharacterSkin;
    /// <summary>
    /// Every shop character spawn is parented here and given the same local position, rotation and
    /// scale.
    /// </summary>
    public GameObject skinParent;
    public Text playerName;
    /// <summary>
    /// The spawned character instance. Each spawn method destroys it and then replaces it, and the
    /// hat and glasses methods read its PlayerStuff component for their parent transforms.
    /// </summary>
    public GameObject currentCharacter;
    public Animator currentAnimator;
    public GameObject selectCharacterButton;
    public GameObject selectedCharacterButton;
    public GameObject unlockButtonCharacter;
    public GameObject watchRVButton;
    public Text unlockRuleText;
    public Text watchVideoText;
    public Text selectText;
    public Text progressionText;
    public Text dollarUnlockTextWithPrice;

    /// <summary>
    /// Turned on at start when the shopNotification pref is 1, and by AchievementUnlockCheck, which
    /// also sets that pref.
    /// </summary>
    public GameObject notificationIcon;

    /// <summary>
    /// NextBall and LoadBall give it the chosen ball's normal and fever models.
    /// </summary>
    public BallConstantForce ballForceScript;
    /// <summary>
    /// Applied ball index, saved under currentBallID. NextBall sets it to the same value as
    /// nextBallSKinID, so a previewed ball becomes the one SelectBall saves.
    /// </summary>
    public int currentBallID;
    public int nextBallSKinID;
    public GameObject selectBallButton;
    public GameObject selectedBallButton;
    public GameObject unlockButtonBallr;
    public GameObject watchRVBallButton;
    public Text unlockRuleTextBall;
    public Text watchVideoTextBall;
    public Text selectTextBall;
    public Text progressionTextBall;
    public Text unlockBallDollarTextRule;

    public GameObject currentSelcetedObject;

    /// <summary>
    /// Content rects of the four scroll lists. Start sets their widths and, for the currencyOn
    /// cohort, activates every child.
    /// </summary>
    public RectTransform scrollIndexCharaters;
    public RectTransform scrollIndexBall;
    public RectTransform scrollIndexGlasses;
    public RectTransform scrollIndexHats;
    // Start is called before the first frame update
    private void Start()
    {
        // Shop scene path. SetupModels must come before LoadBall and LoadCharacter, because both
        // end in SetupButtons, which reads the unlock flags SetupModels fills.
        if (!randomScene)
        {
            currentCharaterSkin = PlayerPrefs.GetInt("currentCharaterSkin");
            currentAnimator = currentCharacter.GetComponent<Animator>();

            currentBallID = PlayerPrefs.GetInt("currentBallID");

            if (PlayerPrefs.GetInt("shopNotification") == 1)
            {
                notificationIcon.SetActive(true);
            }
            SetupModels();
            LoadBall();
            LoadCharacter();
        }
        else
        {
            // Any other scene only needs the saved character shown, so no lists are loaded from
            // prefs.
            SpawnRandomSceneCurrentCharacter();
        }
        // The cohort string picks the scroll layout. With currencyOn, every child in the four
        // lists is activated and the wider widths are used. Otherwise children keep their scene
        // state and the narrower widths apply. Only the x size changes; y is kept.
        if (DalmevanSauce.GetPlayerCohort() == "currencyOn")
        {
            foreach(Transform t in scrollIndexCharaters)
            {
                t.gameObject.SetActive(true);
            }
            foreach (Transform t in scrollIndexBall)
            {
                t.gameObject.SetActive(true);
            }
            foreach (Transform t in scrollIndexGlasses)
            {
                t.gameObject.SetActive(true);
            }
            foreach (Transform t in scrollIndexHats)
            {
                t.gameObject.SetActive(true);
            }
            scrollIndexCharaters.sizeDelta = new Vector2(9050, scrollIndexCharaters.sizeDelta.y);
            scrollIndexBall.sizeDelta = new Vector2(3750, scrollIndexBall.sizeDelta.y);
            scrollIndexGlasses.sizeDelta = new Vector2(4300, scrollIndexGlasses.sizeDelta.y);
            scrollIndexHats.sizeDelta = new Vector2(7500, scrollIndexHats.sizeDelta.y);
        }
        else
        {

            scrollIndexCharaters.sizeDelta = new Vector2(6050, scrollIndexCharaters.sizeDelta.y);
            scrollIndexBall.sizeDelta = new Vector2(2800, scrollIndexBall.sizeDelta.y);
            scrollIndexGlasses.sizeDelta = new Vector2(3325, scrollIndexGlasses.sizeDelta.y);
            scrollIndexHats.sizeDelta = new Vector2(6450, scrollIndexHats.sizeDelta.y);
        }
    }

    /// <summary>
    /// Copies saved unlock state from PlayerPrefs into skinModels and, at the same indices,
    /// ballSkins. It tests achievement conditions for skins, then loads the custom character, hat
    /// and glasses lists. Any skin with an unset unlockType key causes a full SaveDefaults of all
    /// five lists from memory, and the lines after it read back what was just written.
    /// </summary>
    public void SetupModels()
    {
        //SKIN MODELS
        for (int i = 0; i < skinModels.Count; i++)
        {
            // An empty string means the key was never written. GetTime here also stores firstTime
            // on a first run, so Day timers count from then.
            if (PlayerPrefs.GetString("unlockType" + i) == "")
            {
                GetTime();
                SaveDefaults();
            }
            // Any stored value other than 0 counts as locked.
            if (PlayerPrefs.GetInt("needToUnlock" + i) == 0)
            {
                skinModels[i].needToUnlock = false;
            }
            else
            {
                skinModels[i].needToUnlock = true;
            }
            skinModels[i].unlockRuleText = PlayerPrefs.GetString("unlockRuleText" + i);

            // The strings match ShopSkinsInfo.UnlockWay member names, because SaveDefaults writes
            // them with ToString. When a condition is met, AchievementUnlockCheck makes the entry
            // Owned and reruns SetupModels and SetupButtons from inside this loop, so one pass can
            // nest another.
            switch (PlayerPrefs.GetString("unlockType" + i))
            {
                case "Owned":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Owned;
                    break;
                case "UnlockRV":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.UnlockRV;
                    break;
                case "Day1":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Day1;
                    // Day thresholds are whole days in seconds: 86400 is one day, 604800 seven,
                    // 1209600 fourteen. With firstTime 1,000,000 and now 1,090,000, diference is
                    // 90,000, which is above 86400, so a Day1 skin unlocks. The test is strictly
                    // greater, so exactly 86400 does not.
                    GetTime();
                    if (diference > 86400)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "Day7":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Day7;
                    GetTime();
                    if (diference > 604800)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "Day14":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Day14;
                    GetTime();
                    if (diference > 1209600)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "Win10matches":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Win10matches;
                    // Win cases compare GameManager's totalWins with the count in the case name.
                    // Reaching it exactly unlocks, for example 10 wins for Win10matches.
                    if (GameManager._theGamemanagerInstance.totalWins >= 10)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "Win20matches":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Win20matches;
                    if (GameManager._theGamemanagerInstance.totalWins >= 20)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "Win50matches":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Win50matches;
                    if (GameManager._theGamemanagerInstance.totalWins >= 50)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "Win100matches":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Win100matches;
                    if (GameManager._theGamemanagerInstance.totalWins >= 100)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "UseSuperSmash50times":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.UseSuperSmash50times;
                    // The super smash cases use the smatches counter, with the same at-or-above
                    // rule.
                    if (GameManager._theGamemanagerInstance.smatches >= 50)
                    {
                        Debug.Log("#supersmash 50");
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "UseSuperSmash100times":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.UseSuperSmash100times;
                    if (GameManager._theGamemanagerInstance.smatches >= 100)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "UseSuperSmash200times":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.UseSuperSmash200times;
                    if (GameManager._theGamemanagerInstance.smatches >= 200)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "DefeatSmash":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.DefeatSmash;
                    // These cases also test totalWins, each against its own fixed count.
                    if (GameManager._theGamemanagerInstance.totalWins >= 14)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "DefeatThunder":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.DefeatThunder;
                    if (GameManager._theGamemanagerInstance.totalWins >= 58)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "DefeatKleopatra":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.DefeatKleopatra;
                    if (GameManager._theGamemanagerInstance.totalWins >= 34)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "DefeatAllOpponents":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.DefeatAllOpponents;
                    if (GameManager._theGamemanagerInstance.totalWins >= 98)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "Jump500times":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Jump500times;
                    // Jump cases use the totalJumps counter.
                    if (GameManager._theGamemanagerInstance.totalJumps >= 500)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "Jump2000times":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Jump2000times;
                    if (GameManager._theGamemanagerInstance.totalJumps >= 2000)
                    {
                        AchievementUnlockCheck(i);
                    }
                    break;
                case "CurrencyUnlock":
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.CurrencyUnlock;
                    // Only currency skins read their price back. Other skins keep whatever
                    // skinCurrencyUnlock is already in memory.
                    skinModels[i].skinCurrencyUnlock = PlayerPrefs.GetInt("skinCurrencyUnlock" + i);
                    break;
                default:
                    // An unknown or unset type string loads as Owned.
                    skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.Owned;
                    break;
            }

            //BALL SKINS
            if (i < ballSkins.Count)
            {
                // This block sits inside the skin loop, so only ball indices below
                // skinModels.Count are loaded. Unlike skins, a ball with unknown type text keeps
                // its in-memory unlockType.
                if (PlayerPrefs.GetInt("ballSkinsneedToUnlock" + i) == 0)
                {
                    ballSkins[i].needToUnlock = false;
                }
                else
                {
                    ballSkins[i].needToUnlock = true;
                }
                ballSkins[i].unlockRuleText = PlayerPrefs.GetString("ballSkinsunlockRuleText" + i);

                switch (PlayerPrefs.GetString("ballSkinsunlockType" + i))
                {
                    case "Owned":
                        ballSkins[i].unlockType = BallInfo.UnlockWay.Owned;
                        break;
                    case "UnlockRV":
                        ballSkins[i].unlockType = BallInfo.UnlockWay.UnlockRV;
                        break;
                    case "CurrencyUnlock":
                        ballSkins[i].unlockType = BallInfo.UnlockWay.CurrencyUnlock;
                        // Ball prices use their own key prefix, matching SaveDefaults.
                        ballSkins[i].skinCurrencyUnlock = PlayerPrefs.GetInt("ballCurrencyUnlock" + i);
                        break;
                    default:
                        break;
                }
            }
        }

        // One-time step guarded by a prefs flag. When the flag is 0 or unset, it is set to 1 and
        // defaults are saved once. Skin and ball entries were just loaded, so they are mostly
        // written back as read. Custom characters, hats and glasses are not loaded yet, so their
        // in-memory values are written.
        if (PlayerPrefs.GetInt("newUpdate1.7") == 0)
        {
            PlayerPrefs.SetInt("newUpdate1.7", 1);
            Debug.Log("#update1.7 initiated");
            SaveDefaults();
        }
        // Custom lists load last, after any SaveDefaults above has run.
        SetupModelCustomCharacters();
        SetupHats();
        SetupGlasses();
    }

    /// <summary>
    /// Same load pattern as the skin loop, under the customSkinModels key prefix. Custom characters
    /// only know Owned and UnlockRV, any other text loads as Owned, and no price is read.
    /// </summary>
    public void SetupModelCustomCharacters()
    {
        for (int i = 0; i < customSkinModels.Count; i++)
        {
            // An unset key for any entry rewrites all five lists through SaveDefaults before this
            // entry is read.
            if (PlayerPrefs.GetString("customSkinModelsunlockType" + i) == "")
            {
                SaveDefaults();
            }
            if (PlayerPrefs.GetInt("customSkinModelsneedToUnlock" + i) == 0)
            {
                customSkinModels[i].needToUnlock = false;
            }
            else
            {
                customSkinModels[i].needToUnlock = true;
            }
            customSkinModels[i].unlockRuleText = PlayerPrefs.GetString("customSkinModelsunlockRuleText" + i);

            switch (PlayerPrefs.GetString("customSkinModelsunlockType" + i))
            {
                case "Owned":
                    customSkinModels[i].unlockType = CustomSkinInfo.UnlockWay.Owned;
                    break;
                case "UnlockRV":
                    customSkinModels[i].unlockType = CustomSkinInfo.UnlockWay.UnlockRV;
                    break;
                default:
                    customSkinModels[i].unlockType = CustomSkinInfo.UnlockWay.Owned;
                    break;
            }
        }
    }
    /// <summary>
    /// Loads hats from keys prefixed customHatsModels. CurrencyUnlock hats also read their price
    /// from hatsCurrencyUnlock, and unknown text loads as Owned.
    /// </summary>
    public void SetupHats()
    {
        for (int i = 0; i < customHatsModels.Count; i++)
        {
            if (PlayerPrefs.GetString("customHatsModelsunlockType" + i) == "")
            {
                SaveDefaults();
            }
            if (PlayerPrefs.GetInt("customHatsModelsneedToUnlock" + i) == 0)
            {
                customHatsModels[i].needToUnlock = false;
            }
            else
            {
                customHatsModels[i].needToUnlock = true;
            }
            customHatsModels[i].unlockRuleText = PlayerPrefs.GetString("customHatsModelsunlockRuleText" + i);

            switch (PlayerPrefs.GetString("customHatsModelsunlockType" + i))
            {
                case "Owned":
                    customHatsModels[i].unlockType = CustomHatsInfo.UnlockWay.Owned;
                    break;
                case "UnlockRV":
                    customHatsModels[i].unlockType = CustomHatsInfo.UnlockWay.UnlockRV;
                    break;
                case "CurrencyUnlock":
                    customHatsModels[i].unlockType = CustomHatsInfo.UnlockWay.CurrencyUnlock;
                    customHatsModels[i].skinCurrencyUnlock = PlayerPrefs.GetInt("hatsCurrencyUnlock" + i);
                    break;
                default:
                    customHatsModels[i].unlockType = CustomHatsInfo.UnlockWay.Owned;
                    break;
            }
        }
    }

    /// <summary>
    /// Loads glasses the same way as hats, with the customGlassesModels prefix and prices from
    /// glassesCurrencyUnlock.
    /// </summary>
    public void SetupGlasses()
    {
        for (int i = 0; i < customGlassesModels.Count; i++)
        {
            if (PlayerPrefs.GetString("customGlassesModelsunlockType" + i) == "")
            {
                SaveDefaults();
            }
            if (PlayerPrefs.GetInt("customGlassesModelsneedToUnlock" + i) == 0)
            {
                customGlassesModels[i].needToUnlock = false;
            }
            else
            {
                customGlassesModels[i].needToUnlock = true;
            }
            customGlassesModels[i].unlockRuleText = PlayerPrefs.GetString("customGlassesModelsunlockRuleText" + i);

            switch (PlayerPrefs.GetString("customGlassesModelsunlockType" + i))
            {
                case "Owned":
                    customGlassesModels[i].unlockType = CustomGlassesInfo.UnlockWay.Owned;
                    break;
                case "UnlockRV":
                    customGlassesModels[i].unlockType = CustomGlassesInfo.UnlockWay.UnlockRV;
                    break;
                case "CurrencyUnlock":
                    customGlassesModels[i].unlockType = CustomGlassesInfo.UnlockWay.CurrencyUnlock;
                    customGlassesModels[i].skinCurrencyUnlock = PlayerPrefs.GetInt("glassesCurrencyUnlock" + i);
                    break;
                default:
                    customGlassesModels[i].unlockType = CustomGlassesInfo.UnlockWay.Owned;
                    break;
            }
        }
    }

    /// <summary>
    /// Writes every entry of all five lists to PlayerPrefs from memory. needToUnlock is saved as 1
    /// or 0, the unlock type as its enum name, then the rule text and, except for custom
    /// characters, the price. These are the keys the Setup methods read, so whatever is in memory
    /// when this runs becomes the saved state.
    /// </summary>
    public void SaveDefaults()
    {
        for (int i = 0; i < skinModels.Count; i++)
        {
            if (skinModels[i].needToUnlock)
            {
                PlayerPrefs.SetInt("needToUnlock" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("needToUnlock" + i, 0);
            }

            // ToString gives the enum member name, which is the exact text the Setup switches
            // compare against.
            PlayerPrefs.SetString("unlockType" + i, skinModels[i].unlockType.ToString());
            PlayerPrefs.SetString("unlockRuleText" + i, skinModels[i].unlockRuleText);
            PlayerPrefs.SetInt("skinCurrencyUnlock" + i, skinModels[i].skinCurrencyUnlock);
        }

        for (int i = 0; i < ballSkins.Count; i++)
        {
            if (ballSkins[i].needToUnlock)
            {
                PlayerPrefs.SetInt("ballSkinsneedToUnlock" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("ballSkinsneedToUnlock" + i, 0);
            }

            PlayerPrefs.SetString("ballSkinsunlockType" + i, ballSkins[i].unlockType.ToString());
            PlayerPrefs.SetString("ballSkinsunlockRuleText" + i, ballSkins[i].unlockRuleText);
            PlayerPrefs.SetInt("ballCurrencyUnlock" + i, ballSkins[i].skinCurrencyUnlock);

        }

        // Custom character entries get no price key, and SetupModelCustomCharacters reads none.
        for (int i = 0; i < customSkinModels.Count; i++)
        {
            if (customSkinModels[i].needToUnlock)
            {
                PlayerPrefs.SetInt("customSkinModelsneedToUnlock" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("customSkinModelsneedToUnlock" + i, 0);
            }

            PlayerPrefs.SetString("customSkinModelsunlockType" + i, customSkinModels[i].unlockType.ToString());
            PlayerPrefs.SetString("customSkinModelsunlockRuleText" + i, customSkinModels[i].unlockRuleText);
        }

        for (int i = 0; i < customHatsModels.Count; i++)
        {
            if (customHatsModels[i].needToUnlock)
            {
                PlayerPrefs.SetInt("customHatsModelsneedToUnlock" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("customHatsModelsneedToUnlock" + i, 0);
            }

            PlayerPrefs.SetString("customHatsModelsunlockType" + i, customHatsModels[i].unlockType.ToString());
            PlayerPrefs.SetString("customHatsModelsunlockRuleText" + i, customHatsModels[i].unlockRuleText);
            PlayerPrefs.SetInt("hatsCurrencyUnlock" + i, customHatsModels[i].skinCurrencyUnlock);
        }

        for (int i = 0; i < customGlassesModels.Count; i++)
        {
            if (customGlassesModels[i].needToUnlock)
            {
                PlayerPrefs.SetInt("customGlassesModelsneedToUnlock" + i, 1);
            }
            else
            {
                PlayerPrefs.SetInt("customGlassesModelsneedToUnlock" + i, 0);
            }

            PlayerPrefs.SetString("customGlassesModelsunlockType" + i, customGlassesModels[i].unlockType.ToString());
            PlayerPrefs.SetString("customGlassesModelsunlockRuleText" + i, customGlassesModels[i].unlockRuleText);
            PlayerPrefs.SetInt("glassesCurrencyUnlock" + i, customGlassesModels[i].skinCurrencyUnlock);
        }
    }

    /// <summary>
    /// The list is chosen by nextCharacterSkin, not by ID. When the previewed character is 0, the
    /// name comes from the applied custom variant; otherwise it comes from skinModels[ID]. So ID
    /// must be a valid skinModels index whenever nextCharacterSkin is not 0.
    /// </summary>
    public void SetPlayerName(int ID)
    {
        if (nextCharacterSkin == 0)
        {
            playerName.text = customSkinModels[currentCustomCharacterSkin].playerName;
        }
        else
        {
            playerName.text = skinModels[ID].playerName;
        }
    }

    /// <summary>
    /// Previews character ID. It destroys the shown model, spawns the new one, and sets the buttons
    /// for that skin's lock state, including price and progress text where they apply. Only
    /// nextCharacterSkin changes; the applied and saved choice stays until a select or unlock path
    /// writes it.
    /// </summary>
    public void NextCharacter(int ID)
    {
        // Unity carries out Destroy at the end of the frame. currentCharacter is reassigned below,
        // so calls after this one work on the new model.
        Destroy(currentCharacter);

        nextCharacterSkin = ID;
        GameObject nextModel;
        // ID 0 spawns the custom variant saved in prefs rather than an entry of skinModels.
        if (nextCharacterSkin == 0)
        {
            currentCustomCharacterSkin = PlayerPrefs.GetInt("currentCustomCharacterSkin");
            nextModel = customSkinModels[currentCustomCharacterSkin].playerModel;
            Debug.Log("spawnujem custom skin");
        }
        else
        {
            nextModel = skinModels[nextCharacterSkin].playerModel;
            Debug.Log("spawnujem default skin");
        }
        GameObject nextCharacter = Instantiate(nextModel);
        nextCharacter.transform.parent = skinParent.transform;
        // Same local pose as SetupCharacter, LoadCharacter and NextCustomSkin, so every shop
        // character appears in one spot.
        nextCharacter.transform.localPosition = new Vector3(-6.34f, -0.88f, -2.57f);
        nextCharacter.transform.localRotation = Quaternion.Euler(90, 0, 0);
        nextCharacter.transform.localScale = new Vector3(1f, 1f, 1f);
        nextCharacter.SetActive(true);

        SetPlayerName(ID);

        currentCharacter = nextCharacter;
        currentAnimator = currentCharacter.GetComponent<Animator>();

        // These checks read skinModels[ID] even for ID 0, so the custom slot's buttons follow
        // entry 0's flags. Locked non-video skins split into currency skins and condition skins. A
        // currency skin gets the paid button and a price, where C0 under an en-US culture formats
        // 1500 as $1,500. A condition skin gets the unlock button and its progress text.
        if (skinModels[ID].needToUnlock == true &&
            skinModels[ID].unlockType != ShopSkinsInfo.UnlockWay.UnlockRV)
        {
            if (skinModels[ID].unlockType == ShopSkinsInfo.UnlockWay.CurrencyUnlock)
            {
                unlockButtonCharacter.SetActive(false);
                watchRVButton.SetActive(false);
                selectCharacterButton.SetActive(false);
                selectedCharacterButton.SetActive(false);
                unlockRuleText.text = skinModels[ID].unlockRuleText;
                unlockButtonCharacterSkinModelsPaid.SetActive(true);
                dollarUnlockTextWithPrice.text = skinModels[ID].unlockRuleText + " " + skinModels[ID].skinCurrencyUnlock.ToString("C0");
                SetupProgress(ID);
            }
            else
            {
                unlockButtonCharacter.SetActive(true);
                watchRVButton.SetActive(false);
                selectCharacterButton.SetActive(false);
                selectedCharacterButton.SetActive(false);
                unlockRuleText.text = skinModels[ID].unlockRuleText;
                unlockButtonCharacterSkinModelsPaid.SetActive(false);
                SetupProgress(ID);
            }


        }
        else if (skinModels[ID].needToUnlock == false)
        {
            selectCharacterButton.SetActive(true);
            unlockButtonCharacter.SetActive(false);
            watchRVButton.SetActive(false);
            selectedCharacterButton.SetActive(false);
            unlockButtonCharacterSkinModelsPaid.SetActive(false);
        }
        else if (skinModels[ID].needToUnlock == true &&
            skinModels[ID].unlockType == ShopSkinsInfo.UnlockWay.UnlockRV)
        {
            selectCharacterButton.SetActive(false);
            unlockButtonCharacter.SetActive(false);
            watchRVButton.SetActive(true);
            selectedCharacterButton.SetActive(false);
            unlockButtonCharacterSkinModelsPaid.SetActive(false);
        }
        else if (skinModels[ID].needToUnlock == true &&
          skinModels[ID].unlockType == ShopSkinsInfo.UnlockWay.CurrencyUnlock)
        {
            selectCharacterButton.SetActive(false);
            unlockButtonCharacter.SetActive(false);
            watchRVButton.SetActive(false);
            selectedCharacterButton.SetActive(false);
            unlockButtonCharacterSkinModelsPaid.SetActive(true);
            dollarUnlockTextWithPrice.text = skinModels[ID].unlockRuleText + " " + skinModels[ID].skinCurrencyUnlock.ToString("C0");
        }

        // When the previewed index equals the saved one, the selected marker turns on over
        // whatever the branches above enabled.
        if (PlayerPrefs.GetInt("currentCharaterSkin") == nextCharacterSkin)
        {
            selectedCharacterButton.SetActive(true);
        }

        // Only the custom slot shows the custom-part buttons, and it puts the saved hat and
        // glasses on the model spawned above.
        if (nextCharacterSkin == 0)
        {
            _shopMenu.ShowCustomCharacterButtons();
            EnableHat();
            EnableGlasses();
        }
        else
        {
            _shopMenu.HideCustomCharacterButtons();
        }

    }


    /// <summary>
    /// Saves currentCharaterSkin, the applied index, not nextCharacterSkin. Browsing with
    /// NextCharacter leaves it unchanged; SetupCharacter and the unlock paths set it.
    /// </summary>
    public void SelectCharacter()
    {
        PlayerPrefs.SetInt("currentCharaterSkin", currentCharaterSkin);
    }

    /// <summary>
    /// Saves the previewed custom variant as current, then refreshes every button group.
    /// </summary>
    public void SelectCustomCharacter()
    {
        PlayerPrefs.SetInt("currentCustomCharacterSkin", nextCustomCharacterSkin);
        SetupButtons();
    }

    public void SelectHat()
    {
        // Saves the hat last previewed with NextHat.
        PlayerPrefs.SetInt("currentCustomHat", nextCustomHat);
        SetupButtons();

    }
    
    public void SelectGlasses()
    {
        // Saves the glasses last previewed with NextGlasses.
        PlayerPrefs.SetInt("currentCustomGlasses", nextCustomGlasses);
        SetupButtons();
    }

    /// <summary>
    /// Refreshes five button groups in turn: character, ball, custom character, hat, glasses. Each
    /// group picks a lock state from its applied index, then switches to the selected marker if the
    /// saved pref equals the previewed next* index. Every applied index must be inside its list,
    /// because each group indexes its list directly.
    /// </summary>
    public void SetupButtons()
    {
        // Locked skins that are not video unlocks show the unlock button. For currency skins it is
        // swapped for the paid button and the price text.
        if (skinModels[currentCharaterSkin].needToUnlock == true &&
            skinModels[currentCharaterSkin].unlockType != ShopSkinsInfo.UnlockWay.UnlockRV)
        {
            unlockButtonCharacter.SetActive(true);
            watchRVButton.SetActive(false);
            selectCharacterButton.SetActive(false);
            unlockButtonCharacterSkinModelsPaid.SetActive(false);



            if (skinModels[currentCharaterSkin].unlockType ==
            ShopSkinsInfo.UnlockWay.CurrencyUnlock)
            {
                unlockButtonCharacterSkinModelsPaid.SetActive(true);
                dollarUnlockTextWithPrice.text = skinModels[currentCharaterSkin].unlockRuleText + " " + skinModels[currentCharaterSkin].skinCurrencyUnlock.ToString("C0");
                unlockButtonCharacter.SetActive(false);
            }
        }
        else if (skinModels[currentCharaterSkin].needToUnlock == false)
        {
            selectCharacterButton.SetActive(true);
            unlockButtonCharacter.SetActive(false);
            watchRVButton.SetActive(false);
        }
        else if (skinModels[currentCharaterSkin].needToUnlock == true &&
            skinModels[currentCharaterSkin].unlockType == ShopSkinsInfo.UnlockWay.UnlockRV)
        {
            selectCharacterButton.SetActive(false);
            unlockButtonCharacter.SetActive(false);
            watchRVButton.SetActive(true);
        }

        // Saved equals previewed: only the selected marker stays on, and the price text is
        // cleared.
        if (PlayerPrefs.GetInt("currentCharaterSkin") == nextCharacterSkin)
        {
            selectedCharacterButton.SetActive(true);
            selectCharacterButton.SetActive(false);
            unlockButtonCharacter.SetActive(false);
            watchRVButton.SetActive(false);
            dollarUnlockTextWithPrice.text = "";
        }


        //BALLS

        if (ballSkins[currentBallID].needToUnlock == true &&
            ballSkins[currentBallID].unlockType != BallInfo.UnlockWay.UnlockRV)
        {
            // Locked balls that are not video unlocks show either the plain unlock button or, for
            // currency balls, the paid button with rule text and C0 price.
            if (ballSkins[currentBallID].unlockType !=
                 BallInfo.UnlockWay.CurrencyUnlock)
            {
                selectBallButton.SetActive(false);
                unlockButtonBallr.SetActive(true);
                watchRVBallButton.SetActive(false);
                unlockRuleTextBall.text = "";
                unlockButtonBallModelsPaid.SetActive(false);
            }
            else
            {
                selectBallButton.SetActive(false);
                unlockButtonBallr.SetActive(false);
                watchRVBallButton.SetActive(false);
                unlockRuleTextBall.text = "";
                unlockButtonBallModelsPaid.SetActive(true);
                unlockBallDollarTextRule.text = ballSkins[currentBallID].unlockRuleText + " " + ballSkins[currentBallID].skinCurrencyUnlock.ToString("C0");
            }
        }
        else if (ballSkins[currentBallID].needToUnlock == false)
        {
            selectBallButton.SetActive(true);
            unlockButtonBallr.SetActive(false);
            watchRVBallButton.SetActive(false);
            unlockRuleTextBall.text = "";
            unlockButtonBallModelsPaid.SetActive(false);
        }
        else if (ballSkins[currentBallID].needToUnlock == true &&
            ballSkins[currentBallID].unlockType == BallInfo.UnlockWay.UnlockRV)
        {
            selectBallButton.SetActive(false);
            unlockButtonBallr.SetActive(false);
            watchRVBallButton.SetActive(true);
            unlockRuleTextBall.text = ballSkins[currentBallID].unlockRuleText;
            unlockRuleTextBall.text = ballSkins[currentBallID].unlockRuleText;
            unlockButtonBallModelsPaid.SetActive(false);
        }

        // Unlike the character group, the ball group also hides the selected marker when the saved
        // and previewed balls differ.
        if (PlayerPrefs.GetInt("currentBallID") == nextBallSKinID)
        {
            selectedBallButton.SetActive(true);
            selectBallButton.SetActive(false);
            unlockButtonBallr.SetActive(false);
            watchRVBallButton.SetActive(false);
            unlockButtonBallModelsPaid.SetActive(false);
        }
        else
        {
            selectedBallButton.SetActive(false);
        }
        // Skins
        if (customSkinModels[currentCustomCharacterSkin].needToUnlock == true &&
            customSkinModels[currentCustomCharacterSkin].unlockType != CustomSkinInfo.UnlockWay.UnlockRV)
        {
            // Custom characters have no paid state; a locked non-video variant shows the unlock
            // button.
            unlockButtoncustomSkinModels.SetActive(true);
            watchRVBallcustomSkinModels.SetActive(false);
            selectcustomSkinModelsButton.SetActive(false);
        }
        else if (customSkinModels[currentCustomCharacterSkin].needToUnlock == false)
        {
            selectcustomSkinModelsButton.SetActive(true);
            unlockButtoncustomSkinModels.SetActive(false);
            watchRVBallcustomSkinModels.SetActive(false);
        }
        else if (customSkinModels[currentCustomCharacterSkin].needToUnlock == true &&
            customSkinModels[currentCustomCharacterSkin].unlockType == CustomSkinInfo.UnlockWay.UnlockRV)
        {
            selectcustomSkinModelsButton.SetActive(false);
            unlockButtoncustomSkinModels.SetActive(false);
            watchRVBallcustomSkinModels.SetActive(true);
        }

        // Same selected override as above, comparing the saved custom variant with
        // nextCustomCharacterSkin.
        if (PlayerPrefs.GetInt("currentCustomCharacterSkin") == nextCustomCharacterSkin)
        {
            selectedcustomSkinModelsButton.SetActive(true);
            selectcustomSkinModelsButton.SetActive(false);
            unlockButtoncustomSkinModels.SetActive(false);
            watchRVBallcustomSkinModels.SetActive(false);
        }


        // Hats
        if (customHatsModels[currentCustomHat].needToUnlock == true &&
             customHatsModels[currentCustomHat].unlockType != CustomHatsInfo.UnlockWay.UnlockRV)
        {
            // Hats split locked non-video entries into a plain unlock and a paid unlock. The paid
            // case clears the rule text and fills the price description instead.
            if (customHatsModels[currentCustomHat].unlockType !=
              CustomHatsInfo.UnlockWay.CurrencyUnlock)
            {
                unlockButtoncustomHatsModels.SetActive(true);
                watchRVcustomHatsModelsButton.SetActive(false);
                selectcustomHatsModelsButton.SetActive(false);
                unlockButtonHatModelsPaid.SetActive(false);
                Debug.Log("usao sam ovde ali sam nesto usrao 1");
            }
            else
            {
                Debug.Log("usao sam ovde ali sam nesto usrao 2");
                unlockButtoncustomHatsModels.SetActive(false);
                watchRVcustomHatsModelsButton.SetActive(false);
                selectcustomHatsModelsButton.SetActive(false);
                unlockRuleTextcustomHatsModels.text = "";
                unlockButtonHatModelsPaid.SetActive(true);
                unlockDollarsHatsDescription.text = customHatsModels[currentCustomHat].unlockRuleText + " " + customHatsModels[currentCustomHat].skinCurrencyUnlock.ToString("C0");
            }
            Debug.Log("usao sam ovde ali sam nesto usrao 3");
        }
        else if (customHatsModels[currentCustomHat].needToUnlock == false)
        {
            selectcustomHatsModelsButton.SetActive(true);
            unlockButtoncustomHatsModels.SetActive(false);
            watchRVcustomHatsModelsButton.SetActive(false);
        }
        else if (customHatsModels[currentCustomHat].needToUnlock == true &&
           customHatsModels[currentCustomHat].unlockType == CustomHatsInfo.UnlockWay.UnlockRV)
        {
            // A video-unlock hat shows both the select and the watch-video buttons.
            selectcustomHatsModelsButton.SetActive(true);
            unlockButtoncustomHatsModels.SetActive(false);
            watchRVcustomHatsModelsButton.SetActive(true);
        }

        // The override compares the saved hat with nextCustomHat, which NextHat sets.
        if (PlayerPrefs.GetInt("currentCustomHat") == nextCustomHat)
        {
            selectedcustomHatsModelsButton.SetActive(true);
            selectcustomHatsModelsButton.SetActive(false);
            unlockButtoncustomHatsModels.SetActive(false);
            watchRVcustomHatsModelsButton.SetActive(false);
        }

        // Glasses
        if (customGlassesModels[currentCustomGlasses].needToUnlock == true &&
            customGlassesModels[currentCustomGlasses].unlockType != CustomGlassesInfo.UnlockWay.UnlockRV)
        {
            // Glasses follow the same split as hats, with the paid case writing rule text and C0
            // price to the glasses description.
            if (customGlassesModels[currentCustomGlasses].unlockType !=
              CustomGlassesInfo.UnlockWay.CurrencyUnlock)
            {
                unlockButtoncustomGlassesModels.SetActive(true);
                watchRVcustomGlassesModelsButton.SetActive(false);
                selectcustomGlassesModelsButton.SetActive(false);
                unlockButtonGlassesModelsPaid.SetActive(false);
            }
            else
            {
                unlockButtoncustomGlassesModels.SetActive(false);
                watchRVcustomGlassesModelsButton.SetActive(false);
                selectcustomGlassesModelsButton.SetActive(false);
                unlockButtonGlassesModelsPaid.SetActive(true);
                unlockRuleTextcustomGlassesModels.text = "";
                unlockDollarsGlassesDescription.text = customGlassesModels[currentCustomGlasses].unlockRuleText + " " + customGlassesModels[currentCustomGlasses].skinCurrencyUnlock.ToString("C0");
            }
        }
        else if (customGlassesModels[currentCustomGlasses].needToUnlock == false)
        {
            selectcustomGlassesModelsButton.SetActive(true);
            unlockButtoncustomGlassesModels.SetActive(false);
            watchRVcustomGlassesModelsButton.SetActive(false);
        }
        else if (customGlassesModels[currentCustomGlasses].needToUnlock == true &&
          customGlassesModels[currentCustomGlasses].unlockType == CustomGlassesInfo.UnlockWay.UnlockRV)
        {
            selectcustomGlassesModelsButton.SetActive(false);
            unlockButtoncustomGlassesModels.SetActive(false);
            watchRVcustomGlassesModelsButton.SetActive(true);
        }

        // The override compares the saved glasses with nextCustomGlasses, which NextGlasses sets.
        if (PlayerPrefs.GetInt("currentCustomGlasses") == nextCustomGlasses)
        {
            selectedcustomGlassesModelsButton.SetActive(true);
            selectcustomGlassesModelsButton.SetActive(false);
            unlockButtoncustomGlassesModels.SetActive(false);
            watchRVcustomGlassesModelsButton.SetActive(false);
        }


    }



    /// <summary>
    /// Each of these entry points does nothing when no rewarded video is available. Otherwise it
    /// shows one and passes the matching callback, which receives whether the reward was earned.
    /// </summary>
    public void DalmevanWatchRewardVideoToUnlock()
    {
        if (DalmevanSauce.IsRewardedVideoAvailable())
        {
            DalmevanSauce.ShowRewardedVideo(UnlockVideoWatched);
        }
    }

    public void DalmevanWatchRewardVideoToUnlockCustomSkin()
    {
        if (DalmevanSauce.IsRewardedVideoAvailable())
        {
            DalmevanSauce.ShowRewardedVideo(UnlockCustomSkinVideoWatched);
        }
    }
    public void DalmevanWatchRewardVideoToUnlockCustomSkinHat()
    {
        if (DalmevanSauce.IsRewardedVideoAvailable())
        {
            DalmevanSauce.ShowRewardedVideo(UnlockHatVideoWatched);
        }
    }

    public void DalmevanWatchRewardVideoToUnlockCustomSkinGlasses()
    {
        if (DalmevanSauce.IsRewardedVideoAvailable())
        {
            DalmevanSauce.ShowRewardedVideo(UnlockGlassesVideoWatched);
        }
    }

    public void DalmevanWatchRewardVideoToUnlockBall()
    {
        if (DalmevanSauce.IsRewardedVideoAvailable())
        {
            DalmevanSauce.ShowRewardedVideo(UnlockBallVideoWatched);
        }
    }

    /// <summary>
    /// Same pattern, but its callback changes scene on either outcome.
    /// </summary>
    public void DalmevanWatchRewardVideoToUnlockRandomCharacter()
    {
        if (DalmevanSauce.IsRewardedVideoAvailable())
        {
            DalmevanSauce.ShowRewardedVideo(UnlockRandomCharacterVideoWatched);
        }
    }

    /// <summary>
    /// When rewarded, a random locked skin is unlocked and that path loads scene 2. When not
    /// rewarded, scene 1 loads. Both are build indices.
    /// </summary>
    void UnlockRandomCharacterVideoWatched(bool rewarded)
    {
        Debug.Log("video completed " + rewarded);
        if (rewarded)
        {
            WathedVideoForRandomCharacterUnlock();
        }
        else
        {
            SceneManager.LoadSceneAsync(1);
        }
    }

    /// <summary>
    /// Unlocks only when the callback reports the reward was earned; a video that was not completed
    /// changes nothing.
    /// </summary>
    void UnlockVideoWatched(bool rewarded)
    {
        Debug.Log("video completed " + rewarded);
        if (rewarded)
        {
            WatchEdAdToUnlock();
        }
    }

    void UnlockBallVideoWatched(bool rewarded)
    {
        Debug.Log("video completed " + rewarded);
        if (rewarded)
        {
            WatchEdAdToUnlockBall();
        }
    }
    void UnlockCustomSkinVideoWatched(bool rewarded)
    {
        Debug.Log("video completed " + rewarded);
        if (rewarded)
        {
            WatchEdAdToUnlockCustomSkin();
        }
    }
    void UnlockHatVideoWatched(bool rewarded)
    {
        Debug.Log("video completed " + rewarded);
        if (rewarded)
        {
            WatchEdAdToUnlockHat();
        }
    }

    void UnlockGlassesVideoWatched(bool rewarded)
    {
        Debug.Log("video completed " + rewarded);
        if (rewarded)
        {
            WatchEdAdToUnlockGlasses();
        }
    }

    /// <summary>
    /// Counts locked skins of any unlock type, entry 0 included. For example, three entries with
    /// needToUnlock set give count 3.
    /// </summary>
    public void IsTHereSkinForRv()
    {
        count = 0;
        for (int i = 0; i < skinModels.Count; i++)
        {
            if (skinModels[i].needToUnlock == true)
            {
                count = count + 1;
            }
        }
    }

    /// <summary>
    /// Collects every locked skin index, unlocks one at random, applies it as the current
    /// character, then loads scene 2. It needs at least one locked skin, because it indexes the
    /// collected list; count from IsTHereSkinForRv gives that number.
    /// </summary>
    public void WathedVideoForRandomCharacterUnlock()
    {
        availableSkins.Clear();

        int availableCount = 0;

        for (int i = 0; i < skinModels.Count; i++)
        {
            if (skinModels[i].needToUnlock == true)
            {
                // availableCount equals availableSkins.Count after each add, so it indexes the
                // element just added.
                availableSkins.Add(new RandomRewarCustomSkins());
                availableSkins[availableCount].skinID = i;
                availableCount = availableCount + 1;
                Debug.Log("slobodni skinovi su " + i);
            }
        }

        // This log draws its own random index, so the skin it names can differ from the one
        // unlocked below.
        Debug.Log("otkljucanju skin " + availableSkins[UnityEngine.Random.Range(0, availableSkins.Count)].skinID);

        // The integer overload of Random.Range excludes its upper bound, so any collected entry
        // can be picked. With three locked skins it returns 0, 1 or 2.
        nextCharacterSkin = availableSkins[UnityEngine.Random.Range(0, availableSkins.Count)].skinID;
        PlayerPrefs.SetInt("justUnlocked", nextCharacterSkin);
        skinModels[nextCharacterSkin].unlockType = ShopSkinsInfo.UnlockWay.Owned;
        // The prefs keys and the in-memory entry change together. SetupCharacter then spawns and
        // saves the skin, SetupModels reloads every list, and SetupButtons redraws.
        PlayerPrefs.SetInt("unlockType" + nextCharacterSkin, 0);
        PlayerPrefs.SetInt("needToUnlock" + nextCharacterSkin, 0);
        skinModels[nextCharacterSkin].needToUnlock = false;
        currentCharaterSkin = nextCharacterSkin;
        SetupCharacter();
        SetupModels();
        SetupButtons();
        DalmevanSauce.TrackCustomEvent("Skin_Unlock_RewardVideoWatched_For_Random_Skin_" + skinModels[nextCharacterSkin].playerName);
        SceneManager.LoadSceneAsync(2);
    }

    /// <summary>
    /// Unlocks the previewed skin nextCharacterSkin and makes it the applied and saved character
    /// through SetupCharacter, then reloads and redraws.
    /// </summary>
    public void WatchEdAdToUnlock()
    {
        Debug.Log("odgledao reklamu i unlockovo sam ga " + nextCharacterSkin);

        skinModels[nextCharacterSkin].unlockType = ShopSkinsInfo.UnlockWay.Owned;
        PlayerPrefs.SetInt("unlockType" + nextCharacterSkin, 0);
        PlayerPrefs.SetInt("needToUnlock" + nextCharacterSkin, 0);
        skinModels[nextCharacterSkin].needToUnlock = false;
        currentCharaterSkin = nextCharacterSkin;
        SetupCharacter();
        SetupModels();
        SetupButtons();
        DalmevanSauce.TrackCustomEvent("Skin_Unlock_RewardVideoWatched_For_Skin_" + skinModels[nextCharacterSkin].playerName);
    }

    /// <summary>
    /// Unlocks the previewed custom variant, saves it as current, respawns the character, and puts
    /// the saved hat and glasses on the new model.
    /// </summary>
    public void WatchEdAdToUnlockCustomSkin()
    {
        Debug.Log("odgledao reklamu i unlockovo sam ga " + nextCustomCharacterSkin);

        customSkinModels[nextCustomCharacterSkin].unlockType = CustomSkinInfo.UnlockWay.Owned;
        PlayerPrefs.SetInt("customSkinModelsunlockType" + nextCustomCharacterSkin, 0);
        PlayerPrefs.SetInt("customSkinModelsneedToUnlock" + nextCustomCharacterSkin, 0);
        customSkinModels[nextCustomCharacterSkin].needToUnlock = false;
        currentCustomCharacterSkin = nextCustomCharacterSkin;
        PlayerPrefs.SetInt("currentCustomCharacterSkin", nextCustomCharacterSkin);
        // SetupCharacter spawns from nextCharacterSkin. When that is 0, it reads the custom
        // variant saved just above, so that write must come first.
        SetupCharacter();
        SetupModels();
        SetupModelCustomCharacters();
        SelectCustomCharacter();
        DalmevanSauce.TrackCustomEvent("Skin_Unlock_RewardVideoWatched_For_Custom_Skin_" + customSkinModels[nextCustomCharacterSkin].playerName);
        // The character was just respawned, so the hat and glasses have to be put on again.
        EnableHat();
        EnableGlasses();
    }

    /// <summary>
    /// Unlocks the previewed hat and saves it as the current hat. The hat on the model is left as
    /// NextHat placed it.
    /// </summary>
    public void WatchEdAdToUnlockHat()
    {
        Debug.Log("odgledao reklamu i unlockovo sam HAT " + nextCustomHat);

        customHatsModels[nextCustomHat].unlockType = CustomHatsInfo.UnlockWay.Owned;
        PlayerPrefs.SetInt("customHatsModelsunlockType" + nextCustomHat, 0);
        PlayerPrefs.SetInt("customHatsModelsneedToUnlock" + nextCustomHat, 0);
        customHatsModels[nextCustomHat].needToUnlock = false;
        currentCustomHat = nextCustomHat;
        // SetupModels reloads hats from prefs after the keys above were written, so the owned
        // state survives the reload.
        SetupModels();
        SelectHat();
        DalmevanSauce.TrackCustomEvent("Skin_Unlock_RewardVideoWatched_For_Hat_" + customHatsModels[nextCustomHat].hatName);
    }

    public void WatchEdAdToUnlockGlasses()
    {
        Debug.Log("odgledao reklamu i unlockovo sam HAT " + nextCustomGlasses);

        customGlassesModels[nextCustomGlasses].unlockType = CustomGlassesInfo.UnlockWay.Owned;
        PlayerPrefs.SetInt("customGlassesModelsunlockType" + nextCustomGlasses, 0);
        PlayerPrefs.SetInt("customGlassesModelsneedToUnlock" + nextCustomGlasses, 0);
        customGlassesModels[nextCustomGlasses].needToUnlock = false;
        currentCustomGlasses = nextCustomGlasses;
        // Glasses follow the hat steps: keys first, then reload, then save as current through
        // SelectGlasses.
        SetupModels();
        SelectGlasses();
        DalmevanSauce.TrackCustomEvent("Skin_Unlock_RewardVideoWatched_For_Glasses_" + customGlassesModels[nextCustomGlasses].glassesName);
    }

    /// <summary>
    /// Unlocks ball nextBallSKinID in prefs and memory, then applies and saves it through
    /// SelectBall.
    /// </summary>
    public void WatchEdAdToUnlockBall()
    {
        Debug.Log("odgledao reklamu i unlockovo sam ga loptu " + nextBallSKinID);


        PlayerPrefs.SetInt("ballSkinsunlockType" + nextBallSKinID, 0);
        PlayerPrefs.SetInt("ballSkinsneedToUnlock" + nextBallSKinID, 0);
        ballSkins[nextBallSKinID].unlockType = BallInfo.UnlockWay.Owned;
        ballSkins[nextBallSKinID].needToUnlock = false;
        currentBallID = nextBallSKinID;
        SelectBall();
        SetupButtons();
        DalmevanSauce.TrackCustomEvent("Ball_Unlock_RewardVideoWatched_For_Ball_" + ballSkins[nextBallSKinID].ballName);
    }

    public void CharacterLocked()
    {
    }



    /// <summary>
    /// Applies nextCharacterSkin: it becomes currentCharaterSkin, is saved, its model is spawned
    /// (the saved custom variant for 0), and buttons are redrawn.
    /// </summary>
    public void SetupCharacter()
    {
        Destroy(currentCharacter);
        currentCharaterSkin = nextCharacterSkin;

        GameObject characterToSpawn;
        // Both branches save the character index; only the model and name source differ.
        if (currentCharaterSkin == 0)
        {
            currentCustomCharacterSkin = PlayerPrefs.GetInt("currentCustomCharacterSkin");
            Debug.Log("setapujem default roonie");
            characterToSpawn = customSkinModels[currentCustomCharacterSkin].playerModel;
            PlayerPrefs.SetInt("currentCharaterSkin", currentCharaterSkin);
            playerName.text = customSkinModels[currentCustomCharacterSkin].playerName;
        }
        else
        {
            Debug.Log("setapujem default nekog" + skinModels[currentCharaterSkin].playerName);
            characterToSpawn = skinModels[currentCharaterSkin].playerModel;
            PlayerPrefs.SetInt("currentCharaterSkin", currentCharaterSkin);
            SetPlayerName(currentCharaterSkin);
        }
        GameObject spawnedCharacter = Instantiate(characterToSpawn);
        spawnedCharacter.transform.parent = skinParent.transform;
        spawnedCharacter.transform.localPosition = new Vector3(-6.34f, -0.88f, -2.57f);
        spawnedCharacter.transform.localRotation = Quaternion.Euler(90, 0, 0);
        spawnedCharacter.transform.localScale = new Vector3(1f, 1f, 1f);
        spawnedCharacter.SetActive(true);

        currentCharacter = spawnedCharacter;
        currentAnimator = currentCharacter.GetComponent<Animator>();


        Debug.Log("#SHOP ODABRAO SAM SKIN ID " + currentCharaterSkin);
        SetupButtons();
    }

    /// <summary>
    /// Spawns the character saved in prefs, as Start does, then tracks an event naming the skin
    /// that is being played.
    /// </summary>
    public void LoadCharacter()
    {
        Destroy(currentCharacter);
        currentCharaterSkin = PlayerPrefs.GetInt("currentCharaterSkin");
        currentCustomCharacterSkin = PlayerPrefs.GetInt("currentCustomCharacterSkin");

        GameObject characterToSpawn;

        // Index 0 uses the saved custom variant; any other index uses its own skinModels entry.
        if (currentCharaterSkin == 0)
        {
            characterToSpawn = customSkinModels[currentCustomCharacterSkin].playerModel;
            playerName.text = customSkinModels[currentCustomCharacterSkin].playerName;
        }
        else
        {
            characterToSpawn = skinModels[currentCharaterSkin].playerModel;
        }

        GameObject currentSkin = Instantiate(characterToSpawn);
        currentSkin.transform.parent = skinParent.transform;
        currentSkin.transform.localPosition = new Vector3(-6.34f, -0.88f, -2.57f);
        currentSkin.transform.localRotation = Quaternion.Euler(90, 0, 0);
        currentSkin.transform.localScale = new Vector3(1f, 1f, 1f);
        currentSkin.SetActive(true);

        // Writes back the index it just read, so the key holds a value after the first load.
        PlayerPrefs.SetInt("currentCharaterSkin", currentCharaterSkin);

        currentCharacter = currentSkin;
        currentAnimator = currentCharacter.GetComponent<Animator>();
        // SetupButtons runs after currentCharacter is replaced. EnableHat and EnableGlasses below
        // also need the new model's PlayerStuff parents.
        SetupButtons();
        if (currentCharaterSkin == 0)
        {
            playerName.text = customSkinModels[currentCustomCharacterSkin].playerName;
            DalmevanSauce.TrackCustomEvent("game_played_with_custom_skin_" + customSkinModels[currentCustomCharacterSkin].playerName);
            EnableHat();
            EnableGlasses();
        }
        else
        {
            SetPlayerName(currentCharaterSkin);
            DalmevanSauce.TrackCustomEvent("game_played_with_skin_" + skinModels[currentCharaterSkin].playerName);
        }

        if (currentCharaterSkin == 0)
        {
            _shopMenu.ShowCustomCharacterButtons();
        }
    }

    /// <summary>
    /// Shows the saved character under randomParent at 0.7 scale for the non-shop scene. Unlike the
    /// shop spawns, it keeps the prefab's own rotation.
    /// </summary>
    public void SpawnRandomSceneCurrentCharacter()
    {
        currentCharaterSkin = PlayerPrefs.GetInt("currentCharaterSkin");
        currentCustomCharacterSkin = PlayerPrefs.GetInt("currentCustomCharacterSkin");

        GameObject currentSkin = Instantiate(currentCharaterSkin == 0 ? customSkinModels[currentCustomCharacterSkin].playerModel : skinModels[currentCharaterSkin].playerModel);
        currentSkin.transform.parent = randomParent.transform;
        currentSkin.transform.localPosition = new Vector3(-4.7f, -0.6f, -2.57f);
        currentSkin.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        currentSkin.SetActive(true);
    }

    public void LoadNextScene()
    {
        SceneManager.LoadSceneAsync(1);
    }

    /// <summary>
    /// Marks skin ID as owned in memory and prefs, turns on the shop notification icon and saves
    /// its flag, then reloads and redraws. Because SetupModels calls this for met conditions and
    /// this calls SetupModels, a met condition triggers a nested reload pass.
    /// </summary>
    public void AchievementUnlockCheck(int ID)
    {
        Debug.Log("#achievement unlocked " + ID);

        skinModels[ID].unlockType = ShopSkinsInfo.UnlockWay.Owned;
        PlayerPrefs.SetInt("unlockType" + ID, 0);
        PlayerPrefs.SetInt("needToUnlock" + ID, 0);
        skinModels[ID].needToUnlock = false;

        notificationIcon.SetActive(true);
        PlayerPrefs.SetInt("shopNotification", 1);

        SetupModels();
        SetupButtons();
        DalmevanSauce.TrackCustomEvent("achievement_unlocked_for_skin_ID_" + skinModels[ID].playerName);
    }

    /// <summary>
    /// Sets currentDate to whole seconds since the Unix epoch. A saved firstTime of 0 counts as
    /// unset and is replaced with now, so diference starts at 0 and grows by 86400 a day. For
    /// example, firstTime 1,000,000 and now 1,604,801 give 604,801, just above the Day7 threshold.
    /// </summary>
    public void GetTime()
    {
        var dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        currentDate = (int)(DateTime.UtcNow - dtDateTime).TotalSeconds;

        oldDate = PlayerPrefs.GetInt("firstTime");
        if (oldDate == 0)
        {
            PlayerPrefs.SetInt("firstTime", currentDate);
            oldDate = currentDate;
        }

        diference = currentDate - oldDate;
    }

    /// <summary>
    /// Writes a progress string for skin i to progressionText, based on the saved unlockType text.
    /// Day7 and Day14 show whole days elapsed, and win, smash and jump goals show counter over
    /// target. It stays Locked once the goal is met, once the last day has passed, and for types
    /// with no case here.
    /// </summary>
    public void SetupProgress(int i)
    {
        string progress = "Locked";

        switch (PlayerPrefs.GetString("unlockType" + i))
        {
            case "UnlockRV":
                progress = "0/1";
                break;
            case "Day1":
                progress = "0/1";
                break;
            case "Day7":
                // Whole days elapsed pick the numerator. diference 200,000 is at least 2×86400 =
                // 172,800 and below 259,200, so the text is 2/7. From seven days on, no branch
                // matches and the text stays Locked.
                GetTime();
                if (diference < 86400)
                {
                    progress = "0/7";
                }
                else if (diference < (86400 * 2))
                {
                    progress = "1/7";
                }
                else if (diference < (86400 * 3))
                {
                    progress = "2/7";
                }
                else if (diference < (86400 * 4))
                {
                    progress = "3/7";
                }
                else if (diference < (86400 * 5))
                {
                    progress = "4/7";
                }
                else if (diference < (86400 * 6))
                {
                    progress = "5/7";
                }
                else if (diference < (86400 * 7))
                {
                    progress = "6/7";
                }
                break;
            case "Day14":
                // Same scale as Day7 with fourteen steps; for example 700,000 seconds is 8 whole
                // days, so 8/14.
                GetTime();
                if (diference < 86400)
                {
                    progress = "0/14";
                }
                else if (diference < (86400 * 2))
                {
                    progress = "1/14";
                }
                else if (diference < (86400 * 3))
                {
                    progress = "2/14";
                }
                else if (diference < (86400 * 4))
                {
                    progress = "3/14";
                }
                else if (diference < (86400 * 5))
                {
                    progress = "4/14";
                }
                else if (diference < (86400 * 6))
                {
                    progress = "5/14";
                }
                else if (diference < (86400 * 7))
                {
                    progress = "6/14";
                }
                else if (diference < (86400 * 8))
                {
                    progress = "7/14";
                }
                else if (diference < (86400 * 9))
                {
                    progress = "8/14";
                }
                else if (diference < (86400 * 10))
                {
                    progress = "9/14";
                }
                else if (diference < (86400 * 11))
                {
                    progress = "10/14";
                }
                else if (diference < (86400 * 12))
                {
                    progress = "11/14";
                }
                else if (diference < (86400 * 13))
                {
                    progress = "12/14";
                }
                else if (diference < (86400 * 14))
                {
                    progress = "13/14";
                }
                break;
            case "Win10matches":
                // The counter shows only while below the target; 7 wins gives 7/10.
                if (GameManager._theGamemanagerInstance.totalWins < 10)
                {
                    progress = GameManager._theGamemanagerInstance.totalWins.ToString() + "/10";
                }
                break;
            case "Win20matches":
                if (GameManager._theGamemanagerInstance.totalWins < 20)
                {
                    progress = GameManager._theGamemanagerInstance.totalWins.ToString() + "/20";
                }
                break;
            case "Win50matches":
                if (GameManager._theGamemanagerInstance.totalWins < 50)
                {
                    progress = GameManager._theGamemanagerInstance.totalWins.ToString() + "/50";
                }
                break;
            case "Win100matches":
                if (GameManager._theGamemanagerInstance.totalWins < 100)
                {
                    progress = GameManager._theGamemanagerInstance.totalWins.ToString() + "/100";
                }
                break;
            case "UseSuperSmash50times":
                if (GameManager._theGamemanagerInstance.smatches < 50)
                {
                    progress = GameManager._theGamemanagerInstance.smatches.ToString() + "/50";
                }
                break;
            case "UseSuperSmash100times":
                if (GameManager._theGamemanagerInstance.smatches < 100)
                {
                    progress = GameManager._theGamemanagerInstance.smatches.ToString() + "/100";
                }
                break;
            case "UseSuperSmash200times":
                if (GameManager._theGamemanagerInstance.smatches < 200)
                {
                    progress = GameManager._theGamemanagerInstance.smatches.ToString() + "/200";
                }
                break;
            case "DefeatSmash":
                // These cases set no progress text. They rerun the unlock test and call
                // AchievementUnlockCheck when the win count is met, so calling SetupProgress can
                // unlock the skin.
                skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.DefeatSmash;
                if (GameManager._theGamemanagerInstance.totalWins >= 14)
                {
                    AchievementUnlockCheck(i);
                }
                break;
            case "DefeatThunder":
                skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.DefeatThunder;
                if (GameManager._theGamemanagerInstance.totalWins >= 58)
                {
                    AchievementUnlockCheck(i);
                }
                break;
            case "DefeatKleopatra":
                skinModels[i].unlockType = ShopSkinsInfo.UnlockWay.DefeatKleopatra;
                if (GameManager._theGamemanagerInstance.totalWins >= 34)
                {
                    AchievementUnlockCheck(i);
                }
                break;
            case "DefeatAllOpponents":
                // Shows totalWins over 100 while totalWins is below 99.
                if (GameManager._theGamemanagerInstance.totalWins < 99)
                {
                    progress = GameManager._theGamemanagerInstance.totalWins.ToString() + "/100";
                }
                break;
            case "Jump500times":
                if (GameManager._theGamemanagerInstance.totalJumps < 500)
                {
                    progress = GameManager._theGamemanagerInstance.totalJumps.ToString() + "/500";
                }
                break;
            case "Jump2000times":
                if (GameManager._theGamemanagerInstance.totalJumps < 2000)
                {
                    progress = GameManager._theGamemanagerInstance.totalJumps.ToString() + "/2000";
                }
                break;

            default:
                progress = "Locked";
                break;
        }
        progressionText.text = progress;
    }

    /// <summary>
    /// Pressing B moves the saved firstTime back one day (86400 seconds), so every Day timer counts
    /// one more day, and then asks GameManager to restart.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            currentDate = PlayerPrefs.GetInt("firstTime");
            currentDate = currentDate - 86400;
            PlayerPrefs.SetInt("firstTime", currentDate);
            GameManager._theGamemanagerInstance.RestartGame();
        }
    }


    //BALLS

    public void SelectBall()
    {
        // Saves currentBallID, which NextBall sets to the previewed ball, then reapplies it
        // through LoadBall.
        PlayerPrefs.SetInt("currentBallID", currentBallID);
        LoadBall();
    }

    /// <summary>
    /// Previews ball ID. Only its normal model is shown, every fever model is hidden,
    /// ballForceScript gets its two models, the name label shows the ball, and buttons are redrawn.
    /// Because currentBallID is set too, SetupButtons reads this ball's lock state.
    /// </summary>
    public void NextBall(int ID)
    {
        currentBallID = ID;
        nextBallSKinID = ID;
        for (int i = 0; i < ballSkins.Count; i++)
        {
            if (i == currentBallID)
            {
                ballForceScript.normalBall = ballSkins[i].ballModel;
                ballForceScript.fireBall = ballSkins[i].ballFeverModel;
                ballSkins[i].ballModel.SetActive(true);
                ballSkins[i].ballFeverModel.SetActive(false);
            }
            else
            {
                ballSkins[i].ballModel.SetActive(false);
                ballSkins[i].ballFeverModel.SetActive(false);
            }
        }
        playerName.text = ballSkins[ID].ballName;

        SetupButtons();
    }

    /// <summary>
    /// Applies the ball saved in prefs the same way NextBall applies a preview, then tracks an
    /// event naming it.
    /// </summary>
    public void LoadBall()
    {
        currentBallID = PlayerPrefs.GetInt("currentBallID");
        // SetupButtons runs before the models swap; it only needs currentBallID, which is set
        // above.
        SetupButtons();


        for (int i = 0; i < ballSkins.Count; i++)
        {
            if (i == currentBallID)
            {
                ballForceScript.normalBall = ballSkins[i].ballModel;
                ballForceScript.fireBall = ballSkins[i].ballFeverModel;
                ballSkins[i].ballModel.SetActive(true);
                ballSkins[i].ballFeverModel.SetActive(false);
            }
            else
            {
                ballSkins[i].ballModel.SetActive(false);
                ballSkins[i].ballFeverModel.SetActive(false);
            }
        }
        DalmevanSauce.TrackCustomEvent("game_played_with_ball_" + ballSkins[currentBallID].ballName);
    }

    /// <summary>
    /// Previews custom variant ID in place of the current model and sets the custom character
    /// buttons. Locked non-video variants also get progress text from SetupProgress, which reads
    /// the skin keys at this same index.
    /// </summary>
    public void NextCustomSkin(int ID)
    {
        Debug.Log("next custom skin " + ID);
        Destroy(currentCharacter);

        nextCustomCharacterSkin = ID;
        GameObject nextModel = customSkinModels[ID].playerModel;
        GameObject nextCharacter = Instantiate(nextModel);
        nextCharacter.transform.parent = skinParent.transform;
        nextCharacter.transform.localPosition = new Vector3(-6.34f, -0.88f, -2.57f);
        nextCharacter.transform.localRotation = Quaternion.Euler(90, 0, 0);
        nextCharacter.transform.localScale = new Vector3(1f, 1f, 1f);
        nextCharacter.SetActive(true);

        // SetPlayerName picks its list from nextCharacterSkin. The name is set again from
        // customSkinModels at the end either way.
        SetPlayerName(ID);

        currentCharacter = nextCharacter;
        currentAnimator = currentCharacter.GetComponent<Animator>();

        if (customSkinModels[ID].needToUnlock == true &&
            customSkinModels[ID].unlockType != CustomSkinInfo.UnlockWay.UnlockRV)
        {
            unlockButtoncustomSkinModels.SetActive(true);
            watchRVBallcustomSkinModels.SetActive(false);
            selectcustomSkinModelsButton.SetActive(false);
            selectedcustomSkinModelsButton.SetActive(false);
            unlockRuleTextcustomSkinModels.text = customSkinModels[ID].unlockRuleText;
            SetupProgress(ID);
        }
        else if (customSkinModels[ID].needToUnlock == false)
        {
            selectcustomSkinModelsButton.SetActive(true);
            unlockButtoncustomSkinModels.SetActive(false);
            watchRVBallcustomSkinModels.SetActive(false);
            selectedcustomSkinModelsButton.SetActive(false);
        }
        else if (customSkinModels[ID].needToUnlock == true &&
            customSkinModels[ID].unlockType == CustomSkinInfo.UnlockWay.UnlockRV)
        {
            // A video-unlock variant shows both the select and the watch buttons.
            selectcustomSkinModelsButton.SetActive(true);
            unlockButtoncustomSkinModels.SetActive(false);
            watchRVBallcustomSkinModels.SetActive(true);
            selectedcustomSkinModelsButton.SetActive(false);
        }

        if (PlayerPrefs.GetInt("currentCustomCharacterSkin") == nextCustomCharacterSkin)
        {
            Debug.Log("currentCustomCharacterSkin je " + currentCustomCharacterSkin + " nextCustomCharacterSkin " + nextCustomCharacterSkin + " a sacuvan current je " + PlayerPrefs.GetInt("currentCustomCharacterSkin"));
            selectedcustomSkinModelsButton.SetActive(true);
            selectcustomSkinModelsButton.SetActive(false);
            unlockButtoncustomSkinModels.SetActive(false);
            watchRVBallcustomSkinModels.SetActive(false);
        }
        else
        {
            Debug.Log("else currentCustomCharacterSkin je " + currentCustomCharacterSkin + " nextCustomCharacterSkin " + nextCustomCharacterSkin + " a sacuvan current je " + PlayerPrefs.GetInt("currentCustomCharacterSkin"));
        }

        // The label always ends on the variant's own name. The saved hat and glasses are then put
        // on the new model.
        playerName.text = customSkinModels[ID].playerName;
        EnableHat();
        EnableGlasses();
    }

    /// <summary>
    /// Replaces whatever is under the current model's hatsParent with hat ID and sets the hat
    /// buttons. Every locked non-video hat is shown with the paid button and price.
    /// currentCharacter must carry PlayerStuff.
    /// </summary>
    public void NextHat(int ID)
    {
        // Destroy takes effect at frame end, so the old hats disappear on the next frame even
        // though the loop finishes first.
        foreach (Transform hatInCharacter in currentCharacter.GetComponent<PlayerStuff>().hatsParent)
        {
            Destroy(hatInCharacter.gameObject);
        }

        GameObject nextModel = customHatsModels[ID].hatModel;
        GameObject nextHat = Instantiate(nextModel);
        nextHat.transform.parent = currentCharacter.GetComponent<PlayerStuff>().hatsParent.transform;
        // The local offset copies the prefab's own position, so each hat prefab's authored
        // position decides where it sits under hatsParent.
        nextHat.transform.localPosition = new Vector3(customHatsModels[ID].hatModel.transform.position.x,
            customHatsModels[ID].hatModel.transform.position.y, customHatsModels[ID].hatModel.transform.position.z);
        nextHat.transform.localRotation = Quaternion.Euler(-90, 0, -90);
        nextHat.transform.localScale = new Vector3(1f, 1f, 1f);
        nextHat.SetActive(true);
        nextCustomHat = ID;
        if (customHatsModels[ID].needToUnlock == true &&
            customHatsModels[ID].unlockType != CustomHatsInfo.UnlockWay.UnlockRV)
        {
            unlockButtoncustomHatsModels.SetActive(false);
            watchRVcustomHatsModelsButton.SetActive(false);
            selectcustomHatsModelsButton.SetActive(false);
            selectedcustomHatsModelsButton.SetActive(false);
            unlockRuleTextcustomHatsModels.text = "";
            unlockButtonHatModelsPaid.SetActive(true);
            unlockDollarsHatsDescription.text = customHatsModels[nextCustomHat].unlockRuleText + " " + customHatsModels[nextCustomHat].skinCurrencyUnlock.ToString("C0");
        }
        else if (customHatsModels[ID].needToUnlock == false)
        {
            selectcustomHatsModelsButton.SetActive(true);
            unlockButtoncustomHatsModels.SetActive(false);
            watchRVcustomHatsModelsButton.SetActive(false);
            selectedcustomHatsModelsButton.SetActive(false);
            unlockButtonHatModelsPaid.SetActive(false);
        }
        else if (customHatsModels[ID].needToUnlock == true &&
            customHatsModels[ID].unlockType == CustomHatsInfo.UnlockWay.UnlockRV)
        {
            selectcustomHatsModelsButton.SetActive(true);
            unlockButtoncustomHatsModels.SetActive(false);
            watchRVcustomHatsModelsButton.SetActive(true);
            selectedcustomHatsModelsButton.SetActive(false);
            unlockButtonHatModelsPaid.SetActive(false);
        }

        // The saved hat shows only the selected marker, overriding the branch above.
        if (PlayerPrefs.GetInt("currentCustomHat") == ID)
        {
            selectedcustomHatsModelsButton.SetActive(true);
            selectcustomHatsModelsButton.SetActive(false);
            unlockButtoncustomHatsModels.SetActive(false);
            watchRVcustomHatsModelsButton.SetActive(false);
            unlockButtonHatModelsPaid.SetActive(false);
        }

        playerName.text = customHatsModels[ID].hatName;
    }

    /// <summary>
    /// Works like NextHat for glasses under glassesParent, with the same paid-button handling for
    /// locked non-video entries.
    /// </summary>
    public void NextGlasses(int ID)
    {
        Transform glassesParent = currentCharacter.GetComponent<PlayerStuff>().glassesParent;
        foreach (Transform glassesInCharacter in glassesParent)
        {
            Destroy(glassesInCharacter.gameObject);
        }

        GameObject nextModel = customGlassesModels[ID].glassesModel;
        GameObject nextGlasses = Instantiate(nextModel);
        nextGlasses.transform.parent = currentCharacter.GetComponent<PlayerStuff>().glassesParent.transform;
        nextGlasses.transform.localPosition = new Vector3(customGlassesModels[ID].glassesModel.transform.position.x, 
            customGlassesModels[ID].glassesModel.transform.position.y, customGlassesModels[ID].glassesModel.transform.position.z);
        nextGlasses.transform.localRotation = Quaternion.Euler(-90, 0, -90);
        nextGlasses.transform.localScale = new Vector3(1f, 1f, 1f);
        nextGlasses.SetActive(true);
        Debug.Log("next Glasses " + ID);
        nextCustomGlasses = ID;
        if (customGlassesModels[ID].needToUnlock == true &&
            customGlassesModels[ID].unlockType != CustomGlassesInfo.UnlockWay.UnlockRV)
        {
            unlockButtoncustomGlassesModels.SetActive(false);
            watchRVcustomGlassesModelsButton.SetActive(false);
            selectcustomGlassesModelsButton.SetActive(false);
            selectedcustomGlassesModelsButton.SetActive(false);
            unlockRuleTextcustomGlassesModels.text = "";
            unlockButtonGlassesModelsPaid.SetActive(true);
            unlockDollarsGlassesDescription.text = customGlassesModels[nextCustomGlasses].unlockRuleText + " " + customGlassesModels[nextCustomGlasses].skinCurrencyUnlock.ToString("C0");
        }
        else if (customGlassesModels[ID].needToUnlock == false)
        {
            selectcustomGlassesModelsButton.SetActive(true);
            unlockButtoncustomGlassesModels.SetActive(false);
            watchRVcustomGlassesModelsButton.SetActive(false);
            selectedcustomGlassesModelsButton.SetActive(false);
            unlockButtonGlassesModelsPaid.SetActive(false);
        }
        else if (customGlassesModels[ID].needToUnlock == true &&
            customGlassesModels[ID].unlockType == CustomGlassesInfo.UnlockWay.UnlockRV)
        {
            selectcustomGlassesModelsButton.SetActive(true);
            unlockButtoncustomGlassesModels.SetActive(false);
            watchRVcustomGlassesModelsButton.SetActive(true);
            selectedcustomGlassesModelsButton.SetActive(false);
            unlockButtonGlassesModelsPaid.SetActive(false);
        }

        if (PlayerPrefs.GetInt("currentCustomGlasses") == ID)
        {
            selectedcustomGlassesModelsButton.SetActive(true);
            selectcustomGlassesModelsButton.SetActive(false);
            unlockButtoncustomGlassesModels.SetActive(false);
            watchRVcustomGlassesModelsButton.SetActive(false);
            unlockButtonGlassesModelsPaid.SetActive(false);
        }

        // Index 0 shows no glasses. Destroy only acts at frame end, and the instance added above
        // is already a child of glassesParent, so this loop removes it too.
        if (ID == 0)
        {
            foreach (Transform glassesInCharacter in glassesParent)
            {
                Destroy(glassesInCharacter.gameObject);
            }
        }
        playerName.text = customGlassesModels[ID].glassesName;
    }
    /// <summary>
    /// Unlocks every skin through AchievementUnlockCheck and every ball through
    /// WatchEdAdToUnlockBall. Each step reloads and redraws, and the ball loop leaves the last ball
    /// applied and saved.
    /// </summary>
    public void DebugUnlock()
    {
        for (int i = 0; i < skinModels.Count; i++)
        {
            nextCharacterSkin = i;
            currentCharaterSkin = i;

            AchievementUnlockCheck(i);
        }

        for (int i = 0; i < ballSkins.Count; i++)
        {
            nextBallSKinID = i;
            WatchEdAdToUnlockBall();
        }
    }

    /// <summary>
    /// Puts the saved hat on the current model, replacing any hat under its hatsParent. The saved
    /// index must be inside customHatsModels; a missing pref reads as 0.
    /// </summary>
    public void EnableHat()
    {
        int savedHat = PlayerPrefs.GetInt("currentCustomHat");

        foreach (Transform hatInCharacter in currentCharacter.GetComponent<PlayerStuff>().hatsParent)
        {
            Destroy(hatInCharacter.gameObject);
        }

        GameObject nextModel = customHatsModels[savedHat].hatModel;
        GameObject hat = Instantiate(nextModel);
        hat.transform.parent = currentCharacter.GetComponent<PlayerStuff>().hatsParent.transform;
        // Offset and rotation match NextHat, so a loaded hat sits where a previewed one does.
        hat.transform.localPosition = new Vector3(customHatsModels[savedHat].hatModel.transform.position.x,
            customHatsModels[savedHat].hatModel.transform.position.y, customHatsModels[savedHat].hatModel.transform.position.z);
        hat.transform.localRotation = Quaternion.Euler(-90, 0, -90);
        hat.transform.localScale = new Vector3(1f, 1f, 1f);
        hat.SetActive(true);
    }

    /// <summary>
    /// Puts the saved glasses on the current model the same way EnableHat does for hats.
    /// </summary>
    public void EnableGlasses()
    {
        int savedGlasses = PlayerPrefs.GetInt("currentCustomGlasses");

        Transform glassesParent = currentCharacter.GetComponent<PlayerStuff>().glassesParent;
        foreach (Transform glassesInCharacter in glassesParent)
        {
            Destroy(glassesInCharacter.gameObject);
        }

        GameObject nextModel = customGlassesModels[savedGlasses].glassesModel;
        GameObject glasses = Instantiate(nextModel);
        glasses.transform.parent = currentCharacter.GetComponent<PlayerStuff>().glassesParent.transform;
        glasses.transform.localPosition = new Vector3(customGlassesModels[savedGlasses].glassesModel.transform.position.x,
            customGlassesModels[savedGlasses].glassesModel.transform.position.y, customGlassesModels[savedGlasses].glassesModel.transform.position.z);
        glasses.transform.localRotation = Quaternion.Euler(-90, 0, -90);
        glasses.transform.localScale = new Vector3(1f, 1f, 1f);
        glasses.SetActive(true);

        // Saved index 0 means no glasses. The loop also catches the instance just added, because
        // Destroy waits for frame end.
        if (savedGlasses == 0)
        {
            foreach (Transform glassesInCharacter in glassesParent)
            {
                Destroy(glassesInCharacter.gameObject);
            }
        }

    }

    //method to check if player has enough dollar to unlock, and then checks what type of item he is unlocking


    public void UnlockCharacter()
    {
        Debug.Log("current skin buy " + skinModels[nextCharacterSkin].skinCurrencyUnlock + " a imam para " + GameManager._theGamemanagerInstance.currencyDollars);
        // Buys nextCharacterSkin when the balance covers its price; an equal balance is enough. A
        // balance of 500 and a price of 300 leaves 200, which is saved under currencyDollars
        // before the unlock runs. Otherwise nothing changes.
        if (GameManager._theGamemanagerInstance.currencyDollars >= skinModels[nextCharacterSkin].skinCurrencyUnlock)
        {
            Debug.Log("ima para!!");
            GameManager._theGamemanagerInstance.currencyDollars -= skinModels[nextCharacterSkin].skinCurrencyUnlock; //povlacenje jonka
            PlayerPrefs.SetInt("currencyDollars", GameManager._theGamemanagerInstance.currencyDollars);
            UnlockedSkinWithCash();
        }
        else
        {
            Debug.Log("nema para!!");
        }
    }


    //here when dollars are used to unlock


    public void UnlockedSkinWithCash()
    {
        Debug.Log("odgledao reklamu i unlockovo sam ga " + nextCharacterSkin);

        // Same unlock steps as the video path, followed by a call asking GameManager to refresh
        // the dollar amount.
        skinModels[nextCharacterSkin].unlockType = ShopSkinsInfo.UnlockWay.Owned;
        PlayerPrefs.SetInt("unlockType" + nextCharacterSkin, 0);
        PlayerPrefs.SetInt("needToUnlock" + nextCharacterSkin, 0);
        skinModels[nextCharacterSkin].needToUnlock = false;
        currentCharaterSkin = nextCharacterSkin;
        SetupCharacter();
        SetupModels();
        SetupButtons();
        DalmevanSauce.TrackCustomEvent("Skin_Unlock_Paid_Cash_For_Skin_" + skinModels[nextCharacterSkin].playerName);
        GameManager._theGamemanagerInstance.SetCurrentDollarAmoun();
    }

    //method to check if player has enough dollar to unlock ball

    public void UnlockBallWithDollar()
    {
        Debug.Log("current skin buy " + ballSkins[nextBallSKinID].skinCurrencyUnlock + " a imam para " + GameManager._theGamemanagerInstance.currencyDollars);
        // Same charge-then-unlock rule for the previewed ball: the balance must be at least the
        // price.
        if (GameManager._theGamemanagerInstance.currencyDollars >= ballSkins[nextBallSKinID].skinCurrencyUnlock)
        {
            Debug.Log("ima para!!");
            GameManager._theGamemanagerInstance.currencyDollars -= ballSkins[nextBallSKinID].skinCurrencyUnlock; //povlacenje jonka
            PlayerPrefs.SetInt("currencyDollars", GameManager._theGamemanagerInstance.currencyDollars);
            UnlockBallWithDollarFinal();
        }
        else
        {
            Debug.Log("nema para!!");
        }
    }


    //here when dollars are used to unlock

    public void UnlockBallWithDollarFinal()
    {
        Debug.Log("kupio sam loptu ID " + nextBallSKinID);


        // Ball cash unlock mirrors WatchEdAdToUnlockBall, then asks GameManager to refresh the
        // dollar amount.
        PlayerPrefs.SetInt("ballSkinsunlockType" + nextBallSKinID, 0);
        PlayerPrefs.SetInt("ballSkinsneedToUnlock" + nextBallSKinID, 0);
        ballSkins[nextBallSKinID].unlockType = BallInfo.UnlockWay.Owned;
        ballSkins[nextBallSKinID].needToUnlock = false;
        currentBallID = nextBallSKinID;
        SelectBall();
        SetupButtons();
        DalmevanSauce.TrackCustomEvent("Ball_Unlock_Paid_Cash_For_Ball_" + ballSkins[nextBallSKinID].ballName);
        GameManager._theGamemanagerInstance.SetCurrentDollarAmoun();
    }

    public void UnlockGlasseslWithDollar()
    {
        Debug.Log("current skin buy " + customGlassesModels[nextCustomGlasses].skinCurrencyUnlock + " a imam para " + GameManager._theGamemanagerInstance.currencyDollars);
        // Buys the previewed glasses in one method. It charges and saves the balance, marks the
        // glasses owned in prefs and memory, reloads, saves them as current, then refreshes the
        // dollar amount.
        if (GameManager._theGamemanagerInstance.currencyDollars >= customGlassesModels[nextCustomGlasses].skinCurrencyUnlock)
        {
            Debug.Log("ima para!!");
            GameManager._theGamemanagerInstance.currencyDollars -= customGlassesModels[nextCustomGlasses].skinCurrencyUnlock; //povlacenje jonka
            PlayerPrefs.SetInt("currencyDollars", GameManager._theGamemanagerInstance.currencyDollars);
            Debug.Log("odgledao reklamu i unlockovo sam glasses " + nextCustomGlasses);

            customGlassesModels[nextCustomGlasses].unlockType = CustomGlassesInfo.UnlockWay.Owned;
            PlayerPrefs.SetInt("customGlassesModelsunlockType" + nextCustomGlasses, 0);
            PlayerPrefs.SetInt("customGlassesModelsneedToUnlock" + nextCustomGlasses, 0);
            customGlassesModels[nextCustomGlasses].needToUnlock = false;
            currentCustomGlasses = nextCustomGlasses;
            SetupModels();
            SelectGlasses();
            DalmevanSauce.TrackCustomEvent("Glasses_Unlock_Paid_Cash_For_hat_" + customGlassesModels[nextCustomGlasses].glassesName);
            GameManager._theGamemanagerInstance.SetCurrentDollarAmoun();
        }
        else
        {
            Debug.Log("nema para!!");
        }
    }

    public void UnlockHatWithDollar()
    {
        Debug.Log("current skin buy " + customHatsModels[nextCustomHat].skinCurrencyUnlock + " a imam para " + GameManager._theGamemanagerInstance.currencyDollars);
        // Buys the previewed hat in the same order as glasses; prefs must be written before
        // SetupModels, which reloads hats from them.
        if (GameManager._theGamemanagerInstance.currencyDollars >= customHatsModels[nextCustomHat].skinCurrencyUnlock)
        {
            Debug.Log("ima para!!");
            GameManager._theGamemanagerInstance.currencyDollars -= customHatsModels[nextCustomHat].skinCurrencyUnlock; //povlacenje jonka
            PlayerPrefs.SetInt("currencyDollars", GameManager._theGamemanagerInstance.currencyDollars);
            Debug.Log("kupio sam HAT " + nextCustomHat);

            customHatsModels[nextCustomHat].unlockType = CustomHatsInfo.UnlockWay.Owned;
            PlayerPrefs.SetInt("customHatsModelsunlockType" + nextCustomHat, 0);
            PlayerPrefs.SetInt("customHatsModelsneedToUnlock" + nextCustomHat, 0);
            customHatsModels[nextCustomHat].needToUnlock = false;
            currentCustomHat = nextCustomHat;
            SetupModels();
            SelectHat();
            DalmevanSauce.TrackCustomEvent("Hat_Unlock_Paid_Cash_For_hat_" + customHatsModels[nextCustomHat].hatName);
            GameManager._theGamemanagerInstance.SetCurrentDollarAmoun();
        }
        else
        {
            Debug.Log("nema para!!");
        }
    }

}
