/*
 * Drives football mode through the shared Fight setup, then checks its fighters and scoring by
 * finding objects by scene path and reporting contacts to the engine. Scores appear as text on the
 * ScorePanelControl, so each assertion reads the panel right after a contact or after Run has
 * advanced frames.
 */
using UnityEngine;
using Xunit;

/* Football. */
public class FootballTests : GameTest
{
    [Fact]
    public void Football_fighters_come_without_swords_and_hats_and_only_mana_bars()
    {
        Fight("changeToFootball");
        Assert.NotNull(At("Player1(Clone)/Body/Head"));
        Assert.Null(At("Player1(Clone)/Body/Sword"));
        Assert.Null(At("Player2(Clone)/Body/Sword"));
        Assert.Null(At("Player1(Clone)/Body/Head/Hat"));
        Assert.Null(At("Player2(Clone)/Body/Head/Hat"));
        SceneScript scene = Find<SceneScript>();
        Assert.False(scene.P1HealthBar.activeSelf);
        Assert.True(scene.P2ManaBar.activeSelf);
        Assert.Equal(1, Find<FightScript>().current_round);
    }

    [Fact]
    public void Touches_on_alternate_sides_score_and_show_and_the_court_end_banks_the_best()
    {
        Fight("changeToFootball");
        ScorePanelControl panel = Find<ScorePanelControl>();
        GameObject ball = At("Ball");
        GameObject left = At("Player1(Clone)/Body");
        GameObject right = At("Player2(Clone)/Body");

        Engine.Contact(ball, left, ball.transform.position);
        Assert.Equal("1", panel.primary.text);
        // Run(0.3f) advances 18 frames (0.3 × 60) between the first two touches, and that pair
        // counts.
        Run(0.3f);
        Engine.Contact(ball, right, ball.transform.position);
        Assert.Equal("2", panel.primary.text);
        Assert.Equal("2", panel.shadow.text);
        // A left touch straight after the right one leaves the count at 2, and so does another
        // left touch 18 frames later.
        Engine.Contact(ball, left, ball.transform.position);
        Assert.Equal("2", panel.primary.text);
        Run(0.3f);
        Engine.Contact(ball, left, ball.transform.position);
        Assert.Equal("2", panel.primary.text);

        // Touching the court end copies the count of 2 into the best field and sets the running
        // count back to 0.
        Engine.Contact(ball, At("CourtEnd"), ball.transform.position);
        Assert.Equal("2", panel.best_primary.text);
        Assert.Equal("0", panel.primary.text);
    }
}
