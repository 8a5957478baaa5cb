using UnityEngine;

[ExecuteInEditMode]
public class LineRenderRope : MonoBehaviour
{
   
    public Transform[] points ;
    public LineRenderer lineRenderer;

   
   
    // Start is called before the first frame update
    void Start()
    {
        lineRenderer.positionCount = points.Length;

    }

    // Update is called once per frame
    void  Update()
    {
        for (int i =0; i < points.Length; i++)
        {
            lineRenderer.SetPosition(i, points[i].position);

        }
    }
    


}
