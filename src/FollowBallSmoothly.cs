/*
 * Moves this object each frame toward the target's x and z, shifted along x by offset, while
 * keeping its own height, with SmoothDamp easing. The offset starts at plus or minus 1.5,
 * depending on flippedPlay. After the first mouse press it is re-rolled about every half second.
 * For non-player instances, GameManager's hardness values set the smoothing time and the offset
 * range.
 */
using UnityEngine;

public class FollowBallSmoothly : MonoBehaviour
{

    public float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;

    private float timer = 0;
    private float waitTime = 0.5f;

    private void Start()
    {
        if(GameManager._theGamemanagerInstance.flippedPlay == true)
        {
            offset = 1.5f;
        }
        else
        {
            offset = -1.5f;
        }

        if (isPlayer == false)
        {
            smoothTime = GameManager._theGamemanagerInstance.ballSmootnessHardnes;
            offsetMin = GameManager._theGamemanagerInstance.minOffsetHardness;
            offsetMax = GameManager._theGamemanagerInstance.maxOffsetHardness;
        }
    }


    void Update()
    {

        timer += Time.deltaTime;


        if (Input.GetMouseButtonDown(0))
        {
            // Latches on at the first left-click; nothing here clears it.
            timerActive = true;
        }

        if (timer > waitTime && timerActive)
        {
            if(isPlayer == true)
            {
                offset = Random.Range(offsetMin, offsetMax);
            }
            else
            {
                offset = Random.Range(GameManager._theGamemanagerInstance.minOffsetHardness, GameManager._theGamemanagerInstance.maxOffsetHardness);
            }

            timer = 0;
        }

        // The offset is subtracted from x: with the target at x 10 and an offset of -1.5, the goal
        // is x 11.5.
        Vector3 targetPosition = new Vector3(target.transform.position.x - offset, transform.position.y, target.transform.position.z);
        // velocity carries SmoothDamp's state between frames.
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);

    }

    public float offset;
    public float offsetMin;
    public float offsetMax;
    public Transform target;
    private bool timerActive;

    public bool isPlayer;
}
