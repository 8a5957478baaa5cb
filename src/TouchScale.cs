using UnityEngine;

public class TouchScale : MonoBehaviour
{

    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Shrinks on press and grows back on release. X and y change by 0.1, while z changes by
        // 0.1 × deltaTime × speed, so z depends on frame rate.
        if (Input.GetMouseButtonDown(0))
        {
            transform.localScale += new Vector3(-0.1f, -0.1f, -.1f * (Time.deltaTime * speed));
        }

        if (Input.GetMouseButtonUp(0))
        {
            transform.localScale += new Vector3(0.1f, 0.1f, .1f * (Time.deltaTime * speed));
        }
    }

    public float LerpTime = 3f;

    public Vector3 ScaleTo = new Vector3(3, 3, 3);

    public void ScaleUp()
    {
    }

    public void ScaleDown()
    {
    }
}
