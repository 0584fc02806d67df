using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slideshow: past either end it returns to the menu instead of wrapping.
/// </summary>
public class HowToPlayController : MonoBehaviour
{
    public float ThumbnailDistance;
    public float LerpFactor;
    float height;

    bool pointingLeft;
    bool pointingRight;
    int current_selection = 0;

    public Image[] slides;
    public Vector2[] target_positions;

    // Use this for initialization
    void Start()
    {
        initDistances();
    }

    /* Initialize all distances, setting the local position to where it should be to start. */
    public void initDistances()
    {
        target_positions = new Vector2[slides.Length];
        // Needs at least one slide; an empty array throws here.
        height = slides[0].rectTransform.localPosition.y;
        for (int i = 0; i < slides.Length; i++)
        {
            // Slide i starts ThumbnailDistance*i to the right, with slide 0 centred.
            target_positions[i] = new Vector2(ThumbnailDistance * i, height);
            slides[i].rectTransform.localPosition = target_positions[i];
        }
    }

    /* Set the new target distances. */
    public void setNewTargets()
    {
        Debug.Log("New targets set!");
        for (int i = 0; i < slides.Length; i++)
        {
            // Shifts every slide so the current one sits at x 0, e.g. distance 400 with selection
            // 2 puts slide 0 at -800.
            target_positions[i] = new Vector2(ThumbnailDistance * (i - current_selection), height);
        }
    }

    /* Move towards our current target distances. Trying to use lerp this time instead of others. */
    void moveTowardsTargets()
    {
        for (int i = 0; i < slides.Length; i++)
        {
            RectTransform ri = slides[i].rectTransform;
            // Frame-rate dependent easing: each frame closes the fraction LerpFactor of the
            // remaining gap, so 0 never moves and 1 snaps. Only x is eased.
            ri.localPosition = new Vector3(
                target_positions[i].x * LerpFactor + ri.localPosition.x * (1.0f - LerpFactor), 
                ri.localPosition.y,
                ri.localPosition.z
            );
        }
    }

    // Update is called once per frame
    void Update()
    {
        handleInput();
        moveTowardsTargets();
    }

    void handleInput()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");

        // Horizontal movement handling for map viewing.
        if (moveHorizontal > 0.5f && !pointingRight)
        {
            pointingRight = true;
            pointingLeft = false;
            nextSlide();
        }
        if (moveHorizontal < -0.5f && !pointingLeft)
        {
            pointingLeft = true;
            pointingRight = false;
            previousSlide();
        }
        // Reset lockout if we stop pointing.
        if (Mathf.Abs(moveHorizontal) < 0.3f)
        {
            pointingLeft = false;
            pointingRight = false;
        }

        if (Input.GetButtonDown("Submit"))
        {
            nextSlide();
        }
    }

    /* Tell the scene script to move back to the main menu. */
    public void backToMenu()
    {
        SceneScript sceneScript = FindObjectOfType<SceneScript>();
        sceneScript.LoadMenu();
    }

    public void nextSlide()
    {
        current_selection += 1;

        if (current_selection >= slides.Length)
        {
            backToMenu();
        }
        else
        {
            setNewTargets();
        }
    }

    public void previousSlide()
    {
        current_selection -= 1;

        if (current_selection < 0)
        {
            backToMenu();
        }
        else
        {
            setNewTargets();
        }
    }
}
