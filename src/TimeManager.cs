using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each frame it sets Time.timeScale to the slowest value among the ToggleTimeSlow and
/// DangerTimeSlow objects, and while the menu is paused it leaves the time scale alone.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public List<ToggleTimeSlow> time_toggles;
    public List<DangerTimeSlow> bullet_times;

    private MenuOverlayScript menu;
    public float slowest_time;

    // Use this for initialization
    void Start()
    {
        slowest_time = 1.0f;
        Debug.Log("Time manager initializing");
        // The inspector lists are replaced by whatever objects are in the scene when Start runs.
        bullet_times = new List<DangerTimeSlow>();
        foreach (DangerTimeSlow t_slow in FindObjectsOfType<DangerTimeSlow>())
        {
            bullet_times.Add(t_slow);
        }
        Debug.Log("Time manager initialization completed, " + bullet_times.Count + " time controllers found.");

        time_toggles = new List<ToggleTimeSlow>();
        foreach (ToggleTimeSlow t_slow in FindObjectsOfType<ToggleTimeSlow>())
        {
            time_toggles.Add(t_slow);
        }

        menu = FindObjectOfType<SceneScript>().menu_controller;
        if (menu == null)
        {
            Debug.LogError("Cannot initialize TimeManager, no scene found.");
        }
    }

    /// <summary>
    /// Null and duplicate registrations are ignored, so objects spawned later can register
    /// themselves safely.
    /// </summary>
    public void registerTimeToggler(ToggleTimeSlow toggler)
    {
        if (toggler == null)
        {
            return;
        }

        if (!time_toggles.Contains(toggler))
        {
            time_toggles.Add(toggler);
        }
    }

    public void registerTimeSlow(DangerTimeSlow slow)
    {
        if (slow == null)
        {
            return;
        }

        if (!bullet_times.Contains(slow))
        {
            bullet_times.Add(slow);
        }
    }

    /// <summary>
    /// LateUpdate runs after every toggler's Update, so it reads that frame's eased values.
    /// </summary>
    void LateUpdate()
    {

        if (!menu.IsPaused())
        {
            // This resets to 1 every frame, which means time returns to normal speed once no
            // toggler or danger is slowing it.
            slowest_time = 1.0f;

            foreach (ToggleTimeSlow toggle in time_toggles)
            {
                if (toggle.getTimeScale() < slowest_time)
                {
                    slowest_time = toggle.getTimeScale();
                }
            }
            foreach (DangerTimeSlow danger in bullet_times)
            {
                if (danger.current_slow_down < slowest_time)
                {
                    slowest_time = danger.current_slow_down;
                }
            }

            Time.timeScale = slowest_time;
        }
    }
}
