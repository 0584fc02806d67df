using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Event system that never leaves the selection empty and moves a selector graphic next to the
/// selected item.
/// </summary>
public class ExtendedEventSystem : EventSystem {
    [Space(6)]
    [Header("-- Extended Features --")]
    public GameObject default_option;

    [Space(6)]
    public Transform selector;
    public float offset_x;
    public float offset_y;

    private new void Update() {
        base.Update();

        // If the selector image is not specified, don't do this bullshit.
        if(selector == null) {
            return;
        }

        // Null could be also be the current selection
        // so we have to check that.
        if(currentSelectedGameObject == null) {
            // Whenever the selection is lost, focus goes back to default_option and the selector
            // is not moved that frame.
            Debug.Log("{" + name + "} No game objects selected, returning to default!");
            SetSelectedGameObject(default_option);
            return;
        }

        Vector3 new_pos = selector.position;
        new_pos.x = currentSelectedGameObject.transform.position.x + offset_x;
        new_pos.y = currentSelectedGameObject.transform.position.y + offset_y;
        selector.position = new_pos;
    }
}
