/*
 * Tests for the shop scene. Each test starts from World's fresh launch, usually through StartGame,
 * then drives ShopManager through its Next*, Select*, Unlock* and rewarded-video methods. It then
 * checks PlayerPrefs keys, which buttons are active and the names of spawned prefabs. Persistence
 * checks follow a fixed order: write PlayerPrefs, call Load(1), then EngineHost.Frame, so the
 * rebuilt shop reads the saved values. Shop and Hat are looked up again on every access, so after
 * a reload they reach the new scene's objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : World
{
    /// <summary>
    /// Resolved through Scenes on each read, so it follows the shop built by the latest scene load
    /// instead of one captured before a reload.
    /// </summary>
    static ShopManager Shop => Scenes.Shop;

    /// <summary>
    /// The hat is expected as the first child of the current character's hat parent, named with
    /// Unity's "(Clone)" suffix.
    /// </summary>
    static string Hat => Shop.currentCharacter.GetComponent<PlayerStuff>().hatsParent.GetChild(0).gameObject.name;

    [Fact]
    public void FirstRunSavesDefaultsAndLoadsTheSavedItems()
    {
        // Choices saved before the first launch: the assertions below expect the custom skin, hat
        // 1, glasses 2 and ball 2 to be worn while the unlock defaults are still written.
        PlayerPrefs.SetInt("currentCustomCharacterSkin", 1);
        PlayerPrefs.SetInt("currentCustomHat", 1);
        PlayerPrefs.SetInt("currentCustomGlasses", 2);
        PlayerPrefs.SetInt("currentBallID", 2);
        // StartGame loads scene 0 and runs half a second, which builds scene 1 and lets the shop
        // start.
        StartGame();
        Assert.Equal("CurrencyUnlock", PlayerPrefs.GetString("unlockType2"));
        // The first run writes each item's defaults: the dollar prices under the CurrencyUnlock
        // keys and 1 for the lock flags still set.
        Assert.Equal(new[] { 50, 1, 40, 1, 30, 20 }, new[] { "skinCurrencyUnlock2", "needToUnlock1", "ballCurrencyUnlock2",
            "customSkinModelsneedToUnlock1", "hatsCurrencyUnlock1", "glassesCurrencyUnlock1" }.Select(k => PlayerPrefs.GetInt(k)));
        // A positive firstTime marks the recorded first launch; the achievement theory below moves
        // it back in steps of 86400.
        Assert.True(PlayerPrefs.GetInt("firstTime") > 0);
        Assert.False(Shop.notificationIcon.activeSelf);
        Assert.Equal("Ninja(Clone)", Shop.currentCharacter.name);
        Assert.Same(Shop.skinParent.transform, Shop.currentCharacter.transform.parent);
        Assert.Equal("Ninja", Shop.playerName.text);
        Assert.Equal("Crown(Clone)", Hat);
        Assert.Equal("Goggles(Clone)", Shop.currentCharacter.GetComponent<PlayerStuff>().glassesParent.GetChild(0).gameObject.name);
        // Ball 2 becomes the force script's normal ball, and only its model is shown.
        Assert.Same(Shop.ballSkins[2].ballModel, Shop.ballForceScript.normalBall);
        Assert.True(Shop.ballSkins[2].ballModel.activeSelf && !Shop.ballSkins[0].ballModel.activeSelf);

        // Later runs keep what was saved over the scene's settings.
        PlayerPrefs.SetInt("needToUnlock1", 0);
        // The key keeps the spelling "Charater", which has to match the key the shop reads.
        PlayerPrefs.SetInt("currentCharaterSkin", 1);
        // One more Frame after Load lets the rebuilt shop run its start and read the values just
        // saved.
        Load(1);
        EngineHost.Frame();
        // Clearing needToUnlock1 owns character 1 only; character 2 keeps its default lock.
        Assert.False(Shop.skinModels[1].needToUnlock);
        Assert.True(Shop.skinModels[2].needToUnlock);
        Assert.Equal("Thunder(Clone)", Shop.currentCharacter.name);
    }

    /// <summary>
    /// Widths are each scroll content's sizeDelta.x: the currency cohort makes the character scroll
    /// 9050 against 6050 without it.
    /// </summary>
    [Theory]
    [InlineData("currencyOn", 9050, 3750, 4300, 7500, true)]
    [InlineData("", 6050, 2800, 3325, 6450, false)]
    public void CurrencyCohortWidensTheScrollsAndShowsPaidItems(string cohort, float characters, float balls, float glasses, float hats, bool paid)
    {
        StartGame(cohort);
        // The order here must match the order of the widths in each InlineData row.
        var scrolls = new[] { Shop.scrollIndexCharaters, Shop.scrollIndexBall, Shop.scrollIndexGlasses, Shop.scrollIndexHats };
        Assert.Equal(new[] { characters, balls, glasses, hats }, scrolls.Select(s => s.sizeDelta.x));
        // The first child of each scroll holds the paid items, shown only with the currency
        // cohort.
        Assert.All(scrolls, s => Assert.Equal(paid, s.GetChild(0).gameObject.activeSelf));
    }

    [Fact]
    public void BrowsingShowsEachItemWithTheButtonsForItsUnlockWay()
    {
        StartGame();
        // Character 1 is a rewarded-video unlock: only the watch button shows, and none of the
        // custom-character buttons.
        Shop.NextCharacter(1);
        Assert.Equal("Thunder(Clone)", Shop.currentCharacter.name);
        Assert.Equal("Thunder", Shop.playerName.text);
        Assert.True(Shop.watchRVButton.activeSelf);
        Assert.False(Shop.selectCharacterButton.activeSelf || Shop.unlockButtonCharacterSkinModelsPaid.activeSelf);
        Assert.Equal(0, Shop._shopMenu.customCharacterButtons.Count(b => b.activeSelf));
        // Character 2 is a dollar unlock; its price is the 50 the first run saved.
        Shop.NextCharacter(2);
        Assert.True(Shop.unlockButtonCharacterSkinModelsPaid.activeSelf);
        Assert.False(Shop.watchRVButton.activeSelf || Shop.selectCharacterButton.activeSelf);
        Assert.Contains("50", Shop.dollarUnlockTextWithPrice.text);
        // Character 0 is owned and current, so it shows as selected with its three
        // custom-character buttons and its own hat.
        Shop.NextCharacter(0);
        Assert.True(Shop.selectedCharacterButton.activeSelf);
        Assert.Equal("Rookie(Clone)", Shop.currentCharacter.name);
        Assert.Equal(3, Shop._shopMenu.customCharacterButtons.Count(b => b.activeSelf));
        Assert.Equal("Cap(Clone)", Hat);

        Shop.NextCustomSkin(1);
        Assert.Equal("Ninja", Shop.playerName.text);
        Assert.True(Shop.watchRVBallcustomSkinModels.activeSelf);
        Assert.False(Shop.selectedcustomSkinModelsButton.activeSelf);
        Shop.NextHat(1);
        Assert.Equal("Crown(Clone)", Hat);
        Assert.True(Shop.unlockButtonHatModelsPaid.activeSelf);
        Assert.False(Shop.selectcustomHatsModelsButton.activeSelf || Shop.selectedcustomHatsModelsButton.activeSelf);
        Shop.NextGlasses(2);
        Assert.Equal("Goggles", Shop.playerName.text);
        Assert.True(Shop.watchRVcustomGlassesModelsButton.activeSelf);
        // A current hat still locked behind dollars shows its price.
        Shop.currentCustomHat = 1;
        // Clearing the description first means any price found afterwards was written by NextBall.
        Shop.unlockDollarsHatsDescription.text = "";
        // Browsing a ball also refreshes the hat texts: with hat 1 current and locked, the rule
        // text empties and its price of 30 appears.
        Shop.NextBall(1);
        Assert.Equal("", Shop.unlockRuleTextcustomHatsModels.text);
        Assert.Contains("30", Shop.unlockDollarsHatsDescription.text);
        Assert.True(Shop.watchRVBallButton.activeSelf && Shop.ballSkins[1].ballModel.activeSelf && !Shop.ballSkins[0].ballModel.activeSelf);
        Assert.False(Shop.selectBallButton.activeSelf || Shop.selectedBallButton.activeSelf);
        // Ball 0 is the current ball, so it shows as selected.
        Shop.NextBall(0);
        Assert.True(Shop.selectedBallButton.activeSelf);
    }

    [Fact]
    public void SelectingAnOwnedItemSavesItAndMarksItSelected()
    {
        StartGame();
        // The empty kind is the character prefix: "needToUnlock1" is character 1's flag, and the
        // others prefix their kind's name.
        foreach (string kind in new[] { "", "customSkinModels", "customHatsModels", "customGlassesModels", "ballSkins" })
        {
            PlayerPrefs.SetInt(kind + "needToUnlock1", 0);
        }
        // Reloaded so the shop reads the cleared flags; without it every item 1 would still be
        // locked.
        Load(1);
        EngineHost.Frame();
        Shop.NextCharacter(1);
        Assert.True(Shop.selectCharacterButton.activeSelf);
        // SetupCharacter is the select action for characters; it swaps the select button for the
        // selected one.
        Shop.SetupCharacter();
        Assert.True(Shop.selectedCharacterButton.activeSelf && !Shop.selectCharacterButton.activeSelf);
        Shop.NextCustomSkin(1);
        Assert.True(Shop.selectcustomSkinModelsButton.activeSelf);
        Shop.SelectCustomCharacter();
        Shop.NextHat(1);
        Assert.True(Shop.selectcustomHatsModelsButton.activeSelf);
        Shop.SelectHat();
        Assert.True(Shop.selectedcustomHatsModelsButton.activeSelf && !Shop.selectcustomHatsModelsButton.activeSelf);
        Shop.NextGlasses(1);
        Shop.SelectGlasses();
        Shop.NextBall(1);
        Assert.True(Shop.selectBallButton.activeSelf);
        Shop.SelectBall();
        Assert.True(Shop.selectedBallButton.activeSelf && !Shop.selectBallButton.activeSelf);
        // Each select writes the index being shown, 1 here, to its current-item key.
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "currentCharaterSkin", "currentCustomCharacterSkin", "currentCustomHat",
            "currentCustomGlasses", "currentBallID" }.Select(k => PlayerPrefs.GetInt(k)));
    }

    /// <summary>
    /// Tries to buy character 2, ball 2, hat 1 and glasses 1 with the dollars on hand. Each Next
    /// comes first because the unlock acts on the item being shown. The saved prices are 50, 40, 30
    /// and 20.
    /// </summary>
    static void BuyAll()
    {
        Shop.NextCharacter(2);
        Shop.UnlockCharacter();
        Shop.NextBall(2);
        Shop.UnlockBallWithDollar();
        Shop.NextHat(1);
        Shop.UnlockHatWithDollar();
        Shop.NextGlasses(1);
        Shop.UnlockGlasseslWithDollar();
    }

    /// <summary>
    /// Lock flags of the four items BuyAll tries, in the same order.
    /// </summary>
    static bool[] Locked => new[] { Shop.skinModels[2].needToUnlock, Shop.ballSkins[2].needToUnlock,
        Shop.customHatsModels[1].needToUnlock, Shop.customGlassesModels[1].needToUnlock };

    [Fact]
    public void DollarsUnlockCharacterBallHatAndGlassesOnlyWhenEnough()
    {
        StartGame();
        // 19 dollars is below even the glasses' price of 20, so every purchase fails.
        Scenes.Game.IncreaseDollarAmount(19);
        BuyAll();
        Assert.Equal(new[] { true, true, true, true }, Locked);
        // 19 plus 120 gives 139, which pays character 50, ball 40 and hat 30 in turn and leaves
        // 19, one short of the glasses.
        Scenes.Game.IncreaseDollarAmount(120);
        BuyAll();
        Assert.Equal(new[] { false, false, false, true }, Locked);
        Assert.Equal(19, Scenes.Game.currencyDollars);
        Assert.Equal("$ 19", Scenes.Game.currencyDollarsText.text);
        // Each purchase also makes the item current; the glasses stay at 0.
        Assert.Equal(new[] { 2, 2, 1, 0 }, new[] { "currentCharaterSkin", "currentBallID", "currentCustomHat", "currentCustomGlasses" }.Select(k => PlayerPrefs.GetInt(k)));

        // One more dollar makes 20, exactly the glasses' price, leaving 0.
        Scenes.Game.IncreaseDollarAmount(1);
        Shop.UnlockGlasseslWithDollar();
        Assert.Equal(0, PlayerPrefs.GetInt("currencyDollars"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentCustomGlasses"));
        // The reload shows the unlocks were saved, with the bought character 2 still current.
        Load(1);
        EngineHost.Frame();
        Assert.Equal(new[] { false, false, false, false }, Locked);
        Assert.Equal("Kleopatra(Clone)", Shop.currentCharacter.name);
    }

    [Fact]
    public void RewardedVideoUnlocksEachKindOnlyWhenOneIsLoaded()
    {
        StartGame();
        // After StartGame's half second, a video is already loaded.
        Assert.True(DalmevanSauce.IsRewardedVideoAvailable());
        Shop.NextCharacter(1);
        // A video unlock also makes the item current.
        Shop.DalmevanWatchRewardVideoToUnlock();
        Assert.False(Shop.skinModels[1].needToUnlock);
        Assert.Equal("Thunder(Clone)", Shop.currentCharacter.name);

        // The next video is still loading: nothing changes.
        Shop.NextBall(1);
        Shop.DalmevanWatchRewardVideoToUnlockBall();
        Assert.True(Shop.ballSkins[1].needToUnlock);
        // Waiting 1.1 seconds makes the next video available; each later unlock waits the same
        // before watching.
        EngineHost.RunSeconds(1.1f);
        Shop.DalmevanWatchRewardVideoToUnlockBall();
        Assert.False(Shop.ballSkins[1].needToUnlock);
        EngineHost.RunSeconds(1.1f);
        Shop.NextCustomSkin(1);
        Shop.DalmevanWatchRewardVideoToUnlockCustomSkin();
        Assert.False(Shop.customSkinModels[1].needToUnlock);
        EngineHost.RunSeconds(1.1f);
        Shop.NextHat(2);
        Shop.DalmevanWatchRewardVideoToUnlockCustomSkinHat();
        Assert.False(Shop.customHatsModels[2].needToUnlock);
        EngineHost.RunSeconds(1.1f);
        Shop.NextGlasses(2);
        Shop.DalmevanWatchRewardVideoToUnlockCustomSkinGlasses();
        Assert.False(Shop.customGlassesModels[2].needToUnlock);
        Assert.Equal(new[] { 1, 1, 1, 2, 2 }, new[] { "currentCharaterSkin", "currentBallID", "currentCustomCharacterSkin",
            "currentCustomHat", "currentCustomGlasses" }.Select(k => PlayerPrefs.GetInt(k)));

        // A random character: a video closed without reward reloads the match, a reward shows it in scene 2.
        EngineHost.RunSeconds(1.1f);
        // The reward handler is cleared so the video closes without a reward, and restored at once
        // so later videos can reward.
        var reward = MoPubManager.OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent = null;
        Shop.DalmevanWatchRewardVideoToUnlockRandomCharacter();
        MoPubManager.OnRewardedVideoReceivedRewardEvent = reward;
        // A frame lets the reload of the match happen.
        EngineHost.Frame();
        Assert.True(Shop.skinModels[2].needToUnlock && Shop.skinModels[3].needToUnlock);
        EngineHost.RunSeconds(1.1f);
        Shop.DalmevanWatchRewardVideoToUnlockRandomCharacter();
        int won = PlayerPrefs.GetInt("justUnlocked");
        Assert.Contains(won, new[] { 2, 3 });
        Assert.False(Shop.skinModels[won].needToUnlock);
        // 5 - won picks the other candidate: 2 gives 3, and 3 gives 2.
        Assert.True(Shop.skinModels[5 - won].needToUnlock);
        EngineHost.Frame();
        // After a reward, the frame loads scene 2 to reveal the character.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData("Day1", "B", 2, "")]
    [InlineData("Day7", "B", 2, "2/7")]
    [InlineData("Win10matches", "totalWins", 10, "")]
    [InlineData("Win20matches", "totalWins", 19, "19/20")]
    [InlineData("Jump500times", "totalJumps", 500, "")]
    [InlineData("UseSuperSmash50times", "smatches", 2, "2/50")]
    [InlineData("UseSuperSmash100times", "smatches", 99, "99/100")]
    public void AchievementsUnlockAtLoadOrShowProgress(string rule, string key, int value, string progress)
    {
        StartGame();
        // The rule is stored for character 3; progress "" marks the rows expected to unlock at
        // load.
        PlayerPrefs.SetString("unlockType3", rule);
        // Saved before the presses, so the shift can be measured.
        int firstTime = PlayerPrefs.GetInt("firstTime");
        if (key == "B")
        {
            // The debug key moves the first launch a day back and reloads.
            for (int i = 0; i < value; i++)
            {
                Press(KeyCode.B);
            }
            // Each press moves firstTime back 86400 seconds: two presses give firstTime - 172800.
            Assert.Equal(firstTime - value * 86400, PlayerPrefs.GetInt("firstTime"));
        }
        else
        {
            PlayerPrefs.SetInt(key, value);
            // Stat keys are read when the shop starts, so the scene is reloaded after writing
            // them.
            Load(1);
        }
        EngineHost.Frame();
        bool unlocked = progress == "";
        Assert.Equal(unlocked, !Shop.skinModels[3].needToUnlock);
        Assert.Equal(unlocked, Shop.notificationIcon.activeSelf);
        // An unlock at load also raises the shop notification flag to 1.
        Assert.Equal(unlocked ? 1 : 0, PlayerPrefs.GetInt("shopNotification"));
        Shop.NextCharacter(3);
        Assert.Equal(progress, Shop.progressionText.text);
        // The dollar unlock button shows only while character 3 stays locked.
        Assert.Equal(!unlocked, Shop.unlockButtonCharacter.activeSelf);
    }
}
