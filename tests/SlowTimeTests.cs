/*
 * Checks the two ways time slows: an opponent's sword coming near Player1, and Player1's toggle.
 * The toggle spends a budget that the test reads back through the mana bar, the sword trail and
 * the voice pitch. Each case forces a position or budget, runs frames, and reads Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/* Slow time, from the toggle and its budget and from a sword coming near. */
public class SlowTimeTests : GameTest
{
    [Fact]
    public void An_opponents_sword_slows_time_by_how_near_it_comes()
    {
        Fight("changeToPvp");
        Transform sword = At("Player2(Clone)/Body/Sword").transform;

        // Player1 stands at x −3. The sword 0.5 away gives 0.3 and the sword 2 away gives 0.475,
        // so nearer means slower. Past the far side, the scale is back at 1.
        sword.position = new Vector3(-2.5f, 0, 0);
        Run(Scenes.Frame);
        Assert.Equal(0.3f, Time.timeScale, 3);

        sword.position = new Vector3(-1, 0, 0);
        Run(Scenes.Frame);
        Assert.Equal(0.475f, Time.timeScale, 3);

        sword.position = new Vector3(2, 0.5f, 0);
        Run(Scenes.Frame);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void The_toggle_eases_time_down_and_back_on_a_budget_that_drains_refills_and_forces_it_off()
    {
        Fight("changeToPvp");
        PlayerController p1 = Fighter("Player1");
        AudioFetcher taunts = Find<SoundBankScript>().p1_taunts;
        Engine.Press("P1TimeSlow");
        Engine.Press("B_1");
        // After 60 frames with the toggle on, the scale sits at its floor and 3.5 to 3.7 of budget
        // remains.
        Run(1);

        Assert.InRange(Time.timeScale, 0.3f, 0.31f);
        Assert.InRange(p1.CurrentTimeSlow, 3.5f, 3.7f);
        Assert.Equal(p1.getRelationalTimeSlow(), Find<SceneScript>().P1ManaBar.GetComponent<Image>().fillAmount, 2);
        Assert.Equal(0.35f, At("Player1(Clone)/Body/Sword").GetComponent<TrailRenderer>().time, 2);
        AudioSource taunt = System.Array.Find(taunts.GetComponents<AudioSource>(), source => source.isPlaying);
        Assert.Equal(Time.timeScale, taunt.pitch, 2);

        // A budget of 0.01 runs out within 6 frames and turns slowing off. The next 60 frames ease
        // the scale back near 1 and refill 0.3 to 0.5 of budget.
        p1.CurrentTimeSlow = 0.01f;
        Run(0.1f);
        Assert.False(p1.time_slow.isSlowing());
        float empty = p1.CurrentTimeSlow;
        Run(1);
        Assert.InRange(Time.timeScale, 0.99f, 1);
        Assert.InRange(p1.CurrentTimeSlow - empty, 0.3f, 0.5f);
    }
}
