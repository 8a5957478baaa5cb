/*
 * Serializable settings read when the SDK starts: ad units, app keys, and the list of cohorts that
 * GetPlayerCohort draws from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dalmevan.Sauce.Internal.Ads;

namespace Dalmevan.Sauce
{
    [Serializable]
    public class DalmevanSettings
    {
        public string AdMobAndroidAppId = "";
        public string TapjoyAndroidSdkKey = "";
        public AdUnits AdUnits = new AdUnits();
        [Tooltip("A/B test cohorts: each player is put in one of them or in none")]
        public List<string> Cohorts = new List<string>();
    }
}
