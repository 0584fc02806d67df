/*
 * Gives out random voice clips for two players from per-category AudioFetchers, limited by one
 * shared cooldown. Only taunts and hats start the cooldown; curses, grunts and struggles are
 * refused while it runs but do not restart it. Each clip given out is kept in playing_sounds, and
 * every physics step FixedUpdate counts down the cooldown and makes still-playing clips follow
 * Time.timeScale.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundBankScript : MonoBehaviour
{
    public float GlobalCooldown;
    /// <summary>
    /// Seconds left before another clip may be given out; while it is positive, every getRandom
    /// method returns null.
    /// </summary>
    float current_cooldown;

    List<AudioSource> playing_sounds;

    public AudioFetcher p1_curses;
    public AudioFetcher p1_taunts;
    public AudioFetcher p1_grunts;
    public AudioFetcher p1_struggles;
    public AudioFetcher p1_hats;

    public AudioFetcher p2_curses;
    public AudioFetcher p2_taunts;
    public AudioFetcher p2_grunts;
    public AudioFetcher p2_struggles;
    public AudioFetcher p2_hats;

    // Use this for initialization
    void Start()
    {
        playing_sounds = new List<AudioSource>();
    }

    public AudioSource getRandomCurse(int voice_actor)
    {
        if (current_cooldown > 0.0f)
        {
            return null;
        }
        AudioSource source;
        // A voice_actor of 1 picks player one's fetcher; any other value, such as 0 or 2, picks
        // player two's.
        if (voice_actor == 1)
        {
            source = p1_curses.getRandom();
        }
        else
        {
            source = p2_curses.getRandom();
        }

        // A null from an empty fetcher gets added too; setPitches drops it.
        playing_sounds.Add(source);

        return source;
    }

    public AudioSource getRandomTaunt(int voice_actor)
    {
        if (current_cooldown > 0.0f)
        {
            return null;
        }

        // The cooldown starts before a clip is picked, so even a null from an empty fetcher blocks
        // clips for GlobalCooldown seconds.
        current_cooldown = GlobalCooldown;

        AudioSource source;
        if (voice_actor == 1)
        {
            source = p1_taunts.getRandom();
        }
        else
        {
            source = p2_taunts.getRandom();
        }

        playing_sounds.Add(source);

        return source;
    }

    public AudioSource getRandomGrunt(int voice_actor)
    {
        if (current_cooldown > 0.0f)
        {
            return null;
        }

        AudioSource source;
        if (voice_actor == 1)
        {
            source = p1_grunts.getRandom();
        }
        else
        {
            source = p2_grunts.getRandom();
        }

        playing_sounds.Add(source);

        return source;
    }

    public AudioSource getRandomStruggle(int voice_actor)
    {
        if (current_cooldown > 0.0f)
        {
            return null;
        }

        AudioSource source;
        if (voice_actor == 1)
        {
            source = p1_struggles.getRandom();
        }
        else
        {
            source = p2_struggles.getRandom();
        }

        playing_sounds.Add(source);

        return source;
    }

    public AudioSource getRandomHat(int voice_actor)
    {
        if (current_cooldown > 0.0f)
        {
            return null;
        }

        current_cooldown = GlobalCooldown;

        AudioSource source;
        if (voice_actor == 1)
        {
            source = p1_hats.getRandom();
        }
        else
        {
            source = p2_hats.getRandom();
        }

        playing_sounds.Add(source);

        return source;
    }

    /* Check all currently playing queued sounds and make sure that their pitch is the same
     * as the current time scale. */
    public void setPitches()
    {
        // Going backwards lets RemoveAt drop finished or null entries without skipping the entry
        // after them.
        for (int i = playing_sounds.Count - 1; i >= 0; i--)
        {
            if (playing_sounds[i] != null && playing_sounds[i].isPlaying)
            {
                playing_sounds[i].pitch = Time.timeScale;
            }
            else
            {
                playing_sounds.RemoveAt(i);
            }
        }
    }

    /* Lower cooldown each frame until hats may be used again. */
    private void FixedUpdate()
    {
        if (current_cooldown > 0.0f)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so with a GlobalCooldown of
            // 1 and a 0.02 step the cooldown clears after 50 calls.
            current_cooldown -= Time.deltaTime;
        }

        setPitches();
    }

}
