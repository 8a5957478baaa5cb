/*
 * Animates this object's local scale toward ScaleUp or ScaleDown over LerpTime seconds. Each
 * request stops this component's running coroutines first, so only one scale animation runs at a
 * time.
 */
using System.Collections;
using UnityEngine;

public class ObjectsScaleUp : MonoBehaviour
{
    bool _coroutineRunning;
    public float LerpTime = 3f;
    public Vector3 ScaleUp = new Vector3(2f, 2f, 2f);
    public Vector3 ScaleDown = new Vector3(1f, 1f, 1f);
    // Use this for initialization
    void Start()
    {

    }

    public void ScaleMeUp()
    {
        StopAllCoroutines();
        StartCoroutine(scaleUp(LerpTime, ScaleUp));
    }

    public void ScaleMeDown()
    {
        StopAllCoroutines();
        StartCoroutine(scaleDown(LerpTime, ScaleDown));
    }

    private IEnumerator scaleUp(float lerpTime, Vector3 scale)
    {
        _coroutineRunning = true;


        // The animation starts from the current scale, so an interrupted one continues from its
        // partial size. For example, scaling from 1 to 2 over 3 s gives 1.5 at 1.5 s.
        Vector3 currentScale = transform.localScale;

        float elapsedTime = 0f;
        while (elapsedTime < lerpTime)
        {
            transform.localScale = Vector3.Lerp(currentScale, scale, (elapsedTime / lerpTime));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        // The last lerp step stops short of 1, so this assignment snaps to the exact target. With
        // LerpTime at 0 or less the loop is skipped, and the target applies at once.
        transform.localScale = scale;

        _coroutineRunning = false;
    }

    private IEnumerator scaleDown(float lerpTime, Vector3 scale)
    {
        _coroutineRunning = true;


        Vector3 currentScale = transform.localScale;

        float elapsedTime = 0f;
        while (elapsedTime < lerpTime)
        {
            transform.localScale = Vector3.Lerp(currentScale, scale, (elapsedTime / lerpTime));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        transform.localScale = scale;

        _coroutineRunning = false;
    }

}
