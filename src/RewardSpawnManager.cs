using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class RandomRewarCustomSkins
{
    public int skinID;
}
public class RandomRewardSpawnManagerScene : MonoBehaviour
{
    // Start is called before the first frame update
    public List<CustomSkinInfo> customSkinModels = new List<CustomSkinInfo>();
    void Start()
    {

    }
}
