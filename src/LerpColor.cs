/*
 * Fades the camera background and the fog colour from a start colour toward a target colour. Start
 * picks both colours from a saved index, at random, or from a debug hex string. ChangeColor
 * restarts the fade from whatever the background shows now, and Update applies the fade every
 * frame.
 */
using UnityEngine;

public class LerpColor : MonoBehaviour {

    public Color[] theColors;
    int color1;
    public int color2;
    public Color currentColor;
    public Color debugColor;
    public float duration =2F;
    public float durationTime = 2f;
    public Camera cam;
    public float speed = 2f;
    public bool lerpNow;


    float starttime;
    void Start () {
        cam = GetComponent<Camera>();
        cam.clearFlags = CameraClearFlags.SolidColor;

        // In this cohort the start and target use the same saved index, so the fade holds one
        // colour. Otherwise they are drawn separately, and the scene fades between them on load.
        if (DalmevanSauce.GetPlayerCohort() == "colorChange")
        {
            currentColor = theColors[PlayerPrefs.GetInt("currentGameBackgroundColor")];
            cam.backgroundColor = currentColor;
            color2 = PlayerPrefs.GetInt("currentGameBackgroundColor");
            cam.backgroundColor = currentColor;
            RenderSettings.fogColor = currentColor;
            starttime = Time.time;
        }
        else
        {
            currentColor = theColors[Random.Range(0, theColors.Length)];
            cam.backgroundColor = currentColor;
            color2 = Random.Range(0, theColors.Length);
            cam.backgroundColor = currentColor;
            RenderSettings.fogColor = currentColor;
            starttime = Time.time;
        }

        if(PlayerPrefs.GetInt("isDebug")==1 && PlayerPrefs.GetInt("iGnoreDebugColor")==0)
        {
            Debug.Log("start lerp color ignorisem debug color = false");
            PlayerPrefs.GetString("setHexBackgroundColor");
            // If the hex string does not parse, debugColor keeps its inspector value. ChangeColor
            // then replaces currentColor with the current background, so the fade runs from the
            // start colour to debugColor.
            if (ColorUtility.TryParseHtmlString(PlayerPrefs.GetString("setHexBackgroundColor"), out Color parsedColor))
            {
                debugColor = parsedColor;
                currentColor = debugColor;

            }

            ChangeColor();

        }

    }

    public void ChangeColor()
    {
        Debug.Log("menjam boju upravo");
        if (PlayerPrefs.GetInt("isDebug") == 0 || PlayerPrefs.GetInt("iGnoreDebugColor") == 1)
        {

            // Only the normal mode picks a new target; the debug branch keeps fading to
            // debugColor.
            color2 = Random.Range(0, theColors.Length);
            starttime = Time.time;
            currentColor = cam.backgroundColor;
            lerpNow = true;
            durationTime = 2f;
        }
        else
        {

            
            starttime = Time.time;
            currentColor = cam.backgroundColor;
            lerpNow = true;
            durationTime = 2f;

        }

    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.H))
        {
            ChangeColor();

        }


        if(PlayerPrefs.GetInt("isDebug") == 0 || PlayerPrefs.GetInt("iGnoreDebugColor")==1 )
        {
            // Color.Lerp clamps progress to 0–1, so with speed 2 a fade ends 0.5 s after starttime
            // and then holds.
            float lerpProgress = (Time.time - starttime) * speed;
            cam.backgroundColor = Color.Lerp(currentColor, theColors[color2], lerpProgress);
            RenderSettings.fogColor = Color.Lerp(currentColor, theColors[color2], lerpProgress);
        }
        else
        {
            float lerpProgress = (Time.time - starttime) * speed;
            cam.backgroundColor = Color.Lerp(currentColor, debugColor, lerpProgress);
            RenderSettings.fogColor = Color.Lerp(currentColor, debugColor, lerpProgress);

        }
       




    }

    


}
