/*
 * Pulses the object's scale forever. A coroutine lerps from the starting scale to ScaleTo over
 * LerpTime seconds, lerps back, then restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScaleDownscale : MonoBehaviour
{
    public float LerpTime = 3f;

    // The local scale we lerp to
    public Vector3 ScaleTo = new Vector3(3f, 3f, 3f);

    private bool _coroutineRunning = false;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(scaleCube(LerpTime, ScaleTo));
    }

    IEnumerator scaleCube(float lerpTime, Vector3 scale)
    {
        _coroutineRunning = true;
        Vector3 currentScale = transform.localScale;

        // Do the lerping
        float elapsedTime = 0f;
        

        while(elapsedTime < lerpTime)
        {
            transform.localScale = Vector3.Lerp(currentScale, scale, (elapsedTime / lerpTime));
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        elapsedTime = 0f;

        while (elapsedTime < lerpTime)
        {
            transform.localScale = Vector3.Lerp(scale, currentScale, (elapsedTime / lerpTime));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        // This snaps to the exact starting scale, since the last lerp step stops short of t = 1.
        transform.localScale = currentScale;

        // The restart reads the current LerpTime and ScaleTo fields, so with LerpTime 3 each pulse
        // lasts about 6 seconds.
        StartCoroutine(scaleCube(LerpTime, ScaleTo));
    }
}
