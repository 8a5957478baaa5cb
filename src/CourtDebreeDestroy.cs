/*
 * Scales this object from its starting size toward ScaleTo over LerpTime seconds of scaled time,
 * starting in Start, then destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CourtDebreeDestroy : MonoBehaviour
{

    private bool _coroutineRunning;

    public float LerpTime = 3;

    public Vector3 ScaleTo = new Vector3(3,3,3);

    private void Start()
    {
        StartCoroutine(scaleCube(LerpTime, ScaleTo));
    }

    IEnumerator scaleCube(float lerpTime, Vector3 scale)
    {
        _coroutineRunning = true;
        var currentScale = transform.localScale;
        var elapsedTime = 0f;
        while (elapsedTime < lerpTime)
        {
            // The fraction stays below 1; for example, at 1.5 s of 3, a starting scale of 1 sits
            // at 2, halfway to 3.
            transform.localScale = Vector3.Lerp(currentScale, scale, (elapsedTime / lerpTime));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        Destroy(gameObject);
    }

}
