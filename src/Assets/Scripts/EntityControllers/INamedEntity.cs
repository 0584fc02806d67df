/*
 * Exposes a display name, which SceneScript.showVictory puts into its win message.
 */
using UnityEngine;

namespace Assets.Scripts.EntityControllers
{
    public interface INamedEntity
    {
        string getName();
    }
}
