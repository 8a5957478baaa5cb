/*
 * Loads scenes from UI calls. Reload is ignored until Update has counted more than 1.5 s; after
 * that it loads build index 3 after a 0.5 s delay. InstantReload loads index 0 at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadScene : MonoBehaviour
{
    public float timer;
    public bool allowclick;

    public GameObject FadeOutAnim;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
        allowclick = false;
        

    }

    public void Reload() {

       if(allowclick == true)
      {
            // Each accepted call starts another coroutine, so repeated clicks queue repeated
            // loads.
            StartCoroutine("LoadNextScene");
        }
       
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 1.5f)
        {
            allowclick = true;
        }


    }

    IEnumerator LoadNextScene() {

        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(3);
    }

    public void InstantReload()
    {
        SceneManager.LoadScene(0);
    }
}
