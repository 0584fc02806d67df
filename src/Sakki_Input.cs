/*
 * Supplies the alias set in the inspector as this INamedEntity's name.
 */
using UnityEngine;
using Assets.Scripts.EntityControllers;

public class Sakki_Input : MonoBehaviour, INamedEntity
{
    public string alias;

    public string getName()
    {
        return alias;
    }
}
