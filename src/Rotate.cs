using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float Yspeed = 5f;
    public float Xspeed = 5f;
    public float Zspeed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Xspeed, Yspeed, Zspeed);
    }
}
