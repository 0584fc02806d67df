/*
 * Checks the voice lines: which bank a press or hit plays from, and the cooldowns between lines.
 * Playing reads every AudioSource on a bank's object, and Silence stops all sources so a later
 * check sees only new sound. Because the taunter would play on its own timer, most tests turn it
 * off. The seeded Random from GameTest makes its delays repeatable.
 */
using System;
using UnityEngine;
using Xunit;

/* Voices. */
public class VoiceTests : GameTest
{
    /// <summary>
    /// True if any source on the bank's object is playing; a bank with no sources gives false.
    /// </summary>
    static bool Playing(AudioFetcher voices)
    {
        return Array.Exists(voices.GetComponents<AudioSource>(), source => source.isPlaying);
    }

    static void Silence()
    {
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            source.Stop();
        }
    }

    [Fact]
    public void Pads_taunt_and_curse_in_their_own_voice_behind_the_global_cooldown()
    {
        Fight("changeToPvp");
        Find<RandomTaunter>().enabled = false;
        SoundBankScript bank = Find<SoundBankScript>();

        // Player2's taunt plays alone. Player1's curse on the next step is held back, and after
        // 120 more frames the same press plays it.
        Engine.Press("B_2");
        Run(Scenes.Frame);
        Assert.True(Playing(bank.p2_taunts));
        Assert.False(Playing(bank.p1_taunts));
        Engine.Press("X_1");
        Run(Scenes.Frame);
        Assert.False(Playing(bank.p1_curses));

        Run(2);
        Engine.Press("X_1");
        Run(Scenes.Frame);
        Assert.True(Playing(bank.p1_curses));
    }

    [Fact]
    public void Hats_start_the_global_cooldown_and_curses_do_not()
    {
        Run(0.1f);
        SoundBankScript bank = Find<SoundBankScript>();
        // Two curse draws and a hat draw all return sources. The grunt and struggle draws right
        // after the hat return null, and after 126 frames a struggle returns again.
        Assert.Same(bank.p1_curses.gameObject, bank.getRandomCurse(1).gameObject);
        Assert.Same(bank.p2_curses.gameObject, bank.getRandomCurse(2).gameObject);
        Assert.Same(bank.p2_hats.gameObject, bank.getRandomHat(2).gameObject);
        Assert.Null(bank.getRandomGrunt(1));
        Assert.Null(bank.getRandomStruggle(2));
        Run(2.1f);
        Assert.Same(bank.p1_struggles.gameObject, bank.getRandomStruggle(1).gameObject);
    }

    [Fact]
    public void A_voice_with_no_lines_leaves_the_playing_ones_following_the_time_scale()
    {
        Fight("changeToPvp");
        Find<RandomTaunter>().enabled = false;
        SoundBankScript bank = Find<SoundBankScript>();
        AudioSource curse = bank.getRandomCurse(1);
        curse.Play();
        // An empty AudioFetcher makes Player2's curse draw null. The curse already playing still
        // follows the slowed time scale.
        bank.p2_curses = new GameObject("NoCurses").AddComponent<AudioFetcher>();
        Run(Scenes.Frame);
        Assert.Null(bank.getRandomCurse(2));

        Engine.Press("P1TimeSlow");
        Run(1);
        Assert.InRange(curse.pitch, Time.timeScale - 0.01f, Time.timeScale + 0.01f);
    }

    [Fact]
    public void A_hit_sound_waits_for_its_own_cooldown()
    {
        Fight("changeToPvp");
        Find<RandomTaunter>().enabled = false;
        AudioFetcher grunts = Find<SoundBankScript>().p2_grunts;

        Wound("Player1", "Player2");
        Assert.True(Playing(grunts));
        Silence();
        // 30 frames after a grunt another wound stays silent; 36 frames later one plays.
        Run(0.5f);
        Wound("Player1", "Player2");
        Assert.False(Playing(grunts));
        Run(0.6f);
        Wound("Player1", "Player2");
        Assert.True(Playing(grunts));
    }

    [Fact]
    public void The_random_taunter_waits_randomized_delays_between_taunts()
    {
        Fight("changeToPvp");
        RandomTaunter taunter = Find<RandomTaunter>();
        // The 100 seeded draws must stay within 0–16 and 10–14. After 960 frames (16 s), Player1's
        // taunt has played.
        for (int i = 0; i < 100; i++)
        {
            Assert.InRange(taunter.getRandomStartDelay(), 0, 16);
            Assert.InRange(taunter.getRandomizedFollowingDelay(), 10, 14);
        }
        Run(16);
        Assert.True(Playing(Find<SoundBankScript>().p1_taunts));
    }
}
