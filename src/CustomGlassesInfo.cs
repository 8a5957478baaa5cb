/*
 * Serializable entry for one glasses option: its model, name, whether it needs unlocking, how
 * (UnlockWay), rule text and currency cost.
 */
using UnityEngine;

[System.Serializable]
public class CustomGlassesInfo
{
    public GameObject glassesModel;
    public string glassesName;
    public bool needToUnlock;
    public UnlockWay unlockType;
    public string unlockRuleText;

    public int  skinCurrencyUnlock;
    

    [System.Serializable]
    public enum UnlockWay
    {
        Owned= 0, UnlockRV=1, CurrencyUnlock=2
    }
}
