using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The same carousel as the tutorial, but the selection wraps around, and Submit starts a fight on
/// the centred map.
/// </summary>
public class MapSelector : MonoBehaviour
{
    public float ThumbnailDistance;
    public float LerpFactor;
    float height;

    bool pointingLeft;
    bool pointingRight;
    int current_selection = 0;

    public Image[] maps;
    public Vector2[] target_positions;

    // Use this for initialization
    void Start()
    {
        initDistances();
    }

    /* Initialize all distances, setting the local position to where it should be to start. */
    public void initDistances()
    {
        target_positions = new Vector2[maps.Length];
        // Needs at least one map; an empty array throws here.
        height = maps[0].rectTransform.localPosition.y;
        for (int i = 0; i < maps.Length; i++)
        {
            target_positions[i] = new Vector2(ThumbnailDistance * i, height);
            maps[i].rectTransform.localPosition = target_positions[i];
        }
    }

    /* Set the new target distances. */
    public void setNewTargets()
    {
        Debug.Log("New targets set!");
        for (int i = 0; i < maps.Length; i++)
        {
            // Keeps the selected map at x 0 and the rest spaced around it.
            target_positions[i] = new Vector2(ThumbnailDistance * (i - current_selection), height);
        }
    }

    /* Move towards our current target distances. Trying to use lerp this time instead of others. */
    void moveTowardsTargets()
    {
        for (int i = 0; i < maps.Length; i++)
        {
            RectTransform ri = maps[i].rectTransform;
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
            nextMap();
        }
        if (moveHorizontal < -0.5f && !pointingLeft)
        {
            pointingLeft = true;
            pointingRight = false;
            previousMap();
        }
        // Reset lockout if we stop pointing.
        if (Mathf.Abs(moveHorizontal) < 0.3f)
        {
            pointingLeft = false;
            pointingRight = false;
        }

        if (Input.GetButtonDown("Cancel"))
        {
            advanceToMenu();
        }
        if (Input.GetButtonDown("Submit"))
        {
            advanceToArena();
        }
    }

    /* Advance back to the main menu. */
    public void advanceToMenu()
    {
        SceneScript sceneScript = FindObjectOfType<SceneScript>();
        sceneScript.LoadMenu();
    }

    /* Advance to the arena with the correct map. */
    public void advanceToArena()
    {
        SceneScript sceneScript = FindObjectOfType<SceneScript>();
        // The sprite is stored on the persistent scene script so the arena can use it after the
        // scene loads.
        sceneScript.setBackground(maps[current_selection].sprite);
        sceneScript.startFight();
    }

    public void nextMap()
    {
        current_selection += 1;
        if (current_selection >= maps.Length)
        {
            // Wraps from the last map to the first, and previousMap from the first to the last.
            current_selection = 0;
        }
        setNewTargets();
    }

    public void previousMap()
    {
        current_selection -= 1;
        if (current_selection < 0)
        {
            current_selection = maps.Length - 1;
        }
        setNewTargets();
    }
}
