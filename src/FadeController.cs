/*
 * Fades a full-screen RawImage in or out over a set time. fadeIn runs the alpha from opaque to
 * clear and then hides the object; fadeOutTo shows the object, runs the alpha from clear to opaque
 * and then loads the named scene. Both share the fade_orig/fade_cur timer, so starting one cancels
 * the other.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeController : MonoBehaviour
{
    bool fadingIn, fadingOut;
    string target;
    float fade_orig, fade_cur;
    RawImage img;

    // Use this for initialization
    void Start()
    {
        img = GetComponent<RawImage>();

        // Correct the alpha on start
        img.color = new Color(img.color.r, img.color.g, img.color.b, 255);
    }

    // Update is called once per frame
    void Update()
    {
        if (fadingOut)
        {
            // The alpha rises from 0 to 1 as the timer runs down: with time 2, after 1 second it
            // is 1 - 1/2 = 0.5.
            float alpha = 1.0f - (fade_cur / fade_orig);

            img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);

            fade_cur = fade_cur - Time.deltaTime;
            if (fade_cur <= 0.0f)
            {
                moveToNextScene();
            }
        }
        if (fadingIn)
        {
            // This is the reverse of the fade-out curve, starting at 1 and reaching 0 when the
            // timer runs out.
            float alpha = (fade_cur / fade_orig);
            img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);

            fade_cur = fade_cur - Time.deltaTime;
            if (fade_cur <= 0.0f)
            {
                fadingIn = false;

                gameObject.SetActive(false);
            }
        }
    }

    void moveToNextScene()
    {

        SceneManager.LoadScene(target);
        fadingOut = false;
    }

    public void fadeIn(float time)
    {
        if (fadingOut){
            fadingOut = false;
        }

        fade_orig = time;
        fade_cur = time;
        fadingIn = true;
    }

    public void fadeOutTo(string scene, float time)
    {
        if (fadingIn){
            fadingIn = false;
        }

        // The object must be turned back on here because a finished fadeIn disables it.
        gameObject.SetActive(true);

        fade_orig = time;
        fade_cur = time;
        fadingOut = true;
        target = scene;
    }
}
