/*
 * Serializable entry for one hat option: its model, name, whether it needs unlocking, how
 * (UnlockWay), rule text and currency cost.
 */
using UnityEngine;

[System.Serializable]
public class CustomHatsInfo
{
    public GameObject hatModel;
    public string hatName;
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
