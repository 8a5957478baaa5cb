/*
 * Keeps one RoundManager alive across scene loads, holding an integer round-active flag set
 * through SetValue.
 */
using UnityEngine;

public class RoundManager : MonoBehaviour
{
    public static RoundManager _roundManager;
    public int isRoundActive = 0;
    public float noAdsTimer = 0;



    private void Start()
    {
        if (_roundManager == null)
        {
            _roundManager = this;
        }
        else if (_roundManager != this)
        {
            // A later copy destroys its whole GameObject, so _roundManager keeps the first
            // instance.
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this);
    }

    public void SetValue(int value)
    {
        Debug.Log("value is " + value);
        isRoundActive = value;
    }
}
