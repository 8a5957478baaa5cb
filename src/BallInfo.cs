/*
 * Holds serializable per-ball settings: regular and fever models, whether and how the ball
 * unlocks, its rule text, name and currency cost.
 */
using UnityEngine;

/// <summary>
    /// 球的信息
    /// </summary>
[System.Serializable]
public class BallInfo
{
        public GameObject ballModel;
        public GameObject ballFeverModel;
        public bool needToUnlock ;
        /// <summary>
        /// Owned is the enum's zero value, so a new BallInfo starts with this field set to Owned.
        /// </summary>
        public UnlockWay unlockType ;
        public string unlockRuleText;
        //皮肤名称
        public string ballName;
        //解锁所需货币数
        public int skinCurrencyUnlock;

        [System.Serializable]
        public enum UnlockWay{
                Owned, UnlockRV, Win50matches, Win100matches, CurrencyUnlock
        }
}
