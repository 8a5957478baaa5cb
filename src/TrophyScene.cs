using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TrophyScene : MonoBehaviour
{

    public GameObject PlayerAnim;

    Animator anim;

	void Start()
	{
         // Plays "TournamentWin" at once. The name must match the Animator state.
         anim = PlayerAnim.GetComponent<Animator>();
         anim.Play("TournamentWin");
	}

	// Update is called once per frame
	void Update()
    {
	}
}
