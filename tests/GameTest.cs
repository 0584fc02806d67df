using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a cleared world with the example's scenes, at the first scene.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Clear();
        Scenes.Register();
        UnityEngine.Random.InitState(1);
        Engine.Load("Init");
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame(Scenes.Frame);
        }
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static GameObject At(string path)
    {
        return GameObject.Find(path);
    }

    protected static PlayerController Fighter(string name)
    {
        return At(name + "(Clone)").GetComponent<PlayerController>();
    }

    /// <summary>
    /// From the start to the menu, the mode's button, then Submit on the first map; the round's
    /// banner has played when it returns.
    /// </summary>
    protected static void Fight(string button)
    {
        Run(1.6f);
        typeof(MenuFlow).GetMethod(button).Invoke(Find<MenuFlow>(), null);
        Run(1.1f);
        Engine.Press("Submit");
        Run(2.6f);
    }

    /// <summary>
    /// The attacker's sword touches the victim's head, as the engine would report it.
    /// </summary>
    protected static void Wound(string attacker, string victim)
    {
        GameObject head = At(victim + "(Clone)/Body/Head");
        Engine.Contact(At(attacker + "(Clone)/Body/Sword"), head, head.transform.position);
    }
}
