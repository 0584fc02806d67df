using UnityEngine;
using Xunit;

/* Job 11: football. */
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
}
