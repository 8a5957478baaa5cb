/*
 * Describes one shop skin: its model and name, whether it must be unlocked, and the unlock rule.
 * The rule is given as an enum value, a display text and a currency price.
 */
using UnityEngine;

[System.Serializable]
public class ShopSkinsInfo
{
    public GameObject playerModel;
    public string playerName;
    public bool needToUnlock;
    public UnlockWay unlockType;
    public string unlockRuleText;
    public int skinCurrencyUnlock;

    [System.Serializable]
    public enum UnlockWay
    {
        Owned, UnlockRV, Day1, Day7, Day14, Win10matches, Win20matches, Win50matches, Win100matches,
        UseSuperSmash50times, UseSuperSmash100times, UseSuperSmash200times,
        DefeatSmash, DefeatThunder, DefeatKleopatra, DefeatAllOpponents,
        Jump500times, Jump2000times, CurrencyUnlock
    }
}
