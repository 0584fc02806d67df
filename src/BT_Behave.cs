using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The AI's blackboard and behaviour tree: AI_Input writes "near" and reads "approach",
/// "top_swinging" and "low_swinging", which the tree sets here every frame.
/// </summary>
public class BT_Behave : MonoBehaviour
{
    private Dictionary<string, object> board = new Dictionary<string, object>();

    /// <summary>
    /// An unset key gives the default value of its type.
    /// </summary>
    public T Get<T>(string key)
    {
        object value;
        if (board.TryGetValue(key, out value))
        {
            return (T)value;
        }
        return default(T);
    }

    public void Set<T>(T value, string key)
    {
        board[key] = value;
    }

    void Update()
    {
        bool near = Get<bool>("near");

        /* Approach while far away. */
        Set<bool>(!near, "approach");

        /* When near and no swing is under way, ask for a top or a low swing at random. */
        if (near && !Get<bool>("top_swinging") && !Get<bool>("low_swinging"))
        {
            if (Random.value < 0.5f)
            {
                Set<bool>(true, "top_swinging");
            }
            else
            {
                Set<bool>(true, "low_swinging");
            }
        }
    }
}
