/*
 * Drives whole fights through the game's scenes with scripted input and checks what follows in
 * physics, animator parameters, the AI's blackboard, health and the menus. Each test starts with
 * Fight and one of the mode names "changeToPvp", "changeToPvc" or "changeToPvs", and reaches
 * objects by path, such as "Player1(Clone)/Body/Sword". Input is held or pressed through Engine,
 * sword hits come from Engine.Contact or Wound, and Run advances time by the seconds given before
 * the asserts read state. Several tests zero a velocity before a Run, so that what they then
 * measure comes from that run alone.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/* Pad and AI fighters, wounds and death, round and match end, pause. */
public class FightTests : GameTest
{
    [Fact]
    public void The_pad_walks_bends_shields_crouches_aims_and_toggles_slow_time()
    {
        Fight("changeToPvp");
        PlayerController p1 = Fighter("Player1");
        Rigidbody2D sword = At("Player1(Clone)/Body/Sword").GetComponent<Rigidbody2D>();
        // Zeroed so that the x > 0 check below reflects the aim held during this run rather than
        // motion left over from the start of the fight.
        sword.velocity = Vector2.zero;

        // All five axes and the slow-time button are held together through one half-second run, so
        // each assert below checks one action while the others are also in play.
        Engine.HoldAxis("HL_1", 1);
        Engine.HoldAxis("VL_1", -1);
        Engine.HoldAxis("TriggerLeft_1", 1);
        Engine.HoldAxis("TriggerRight_1", 1);
        Engine.HoldAxis("HR_1", 1);
        Engine.Press("P1TimeSlow");
        Run(0.5f);

        Assert.InRange(p1.CenterOfWeight.velocity.x, 1.0f, 2.5f);
        Assert.True(p1.Legs.LegsAnimator.GetFloat("walk_speed") > 1.0f);
        Assert.Equal(1, p1.Legs.LegsAnimator.GetFloat("crouch_state"));
        Assert.True(p1.Torso.TorsoAnimator.GetFloat("bend_state") > 0.9f);
        Assert.True(p1.LeftArm.LeftArmAnimator.GetFloat("shield_state") > 0.9f);
        Assert.True(sword.velocity.x > 0);
        Assert.True(p1.time_slow.isSlowing());

        // Player two's slow-time is driven as a held axis here, not as a button press like player
        // one's.
        Engine.HoldAxis("P2TimeSlow", 1);
        Run(0.5f);
        Assert.True(Fighter("Player2").time_slow.isSlowing());
    }

    [Theory]
    [InlineData(0, -1)]
    [InlineData(2, 1)]
    public void Player_two_aims_with_the_mouse_unless_two_pads_are_plugged_in(int pads, float sword_direction)
    {
        // Mouse X is held at -5 before the fight starts, and the sword is read at once with no
        // Run. With one pad the sword must move left (sign -1). With two pads the expected sign is
        // 1, and since Mathf.Sign counts zero as positive, a sword left still also passes.
        Engine.SetJoysticks(pads == 2 ? new[] { "Pad", "Pad" } : new[] { "Pad", "" });
        Engine.HoldAxis("Mouse X", -5);
        Fight("changeToPvp");
        Assert.Equal(sword_direction, Mathf.Sign(At("Player2(Clone)/Body/Sword").GetComponent<Rigidbody2D>().velocity.x));
    }

    [Fact]
    public void A_jump_starts_once_from_the_ground_lands_back_to_walking_and_cools_down()
    {
        Fight("changeToPvp");
        PlayerController p1 = Fighter("Player1");

        // At height 2 the up stick leaves the skill at walking; at height 0 it starts a jump with
        // an upward speed of exactly 8.
        p1.CenterOfWeight.position = new Vector2(-3, 2);
        Engine.HoldAxis("VL_1", 1);
        Run(0.1f);
        Assert.Equal("walking", p1.CurrentSkill.style_name);

        p1.CenterOfWeight.position = new Vector2(-3, 0);
        Run(0.1f);
        Assert.Equal("jumping", p1.CurrentSkill.style_name);
        Assert.Equal(8, p1.CenterOfWeight.velocity.y);

        // A speed set by hand during the jump is still 3 after 0.1 s, so the jump sets the speed
        // only once, at its start.
        p1.CenterOfWeight.velocity = new Vector2(0, 3);
        Run(0.1f);
        Assert.Equal(3, p1.CenterOfWeight.velocity.y);

        // Falling lands the fighter back to walking. With the stick still held, the speed is still
        // -1 after another 0.3 s, so no new jump has started; it comes only after a further 0.3 s.
        p1.CenterOfWeight.velocity = new Vector2(0, -1);
        Run(0.1f);
        Assert.Equal("walking", p1.CurrentSkill.style_name);
        Run(0.3f);
        Assert.Equal(-1, p1.CenterOfWeight.velocity.y);
        Run(0.3f);
        Assert.Equal("jumping", p1.CurrentSkill.style_name);
        Assert.Equal(8, p1.CenterOfWeight.velocity.y);
    }

    [Fact]
    public void The_kick_pushes_the_opponent_only_while_it_is_on()
    {
        Fight("changeToPvp");
        GameObject sword = At("Player1(Clone)/Body/Sword");
        Rigidbody2D target = Fighter("Player2").CenterOfWeight;

        // Before the kick, a contact leaves the target still. During the kick, the same contact
        // sets its velocity to (100, 5). After 0.4 s more, a contact has no effect again.
        Engine.Contact(sword, target.gameObject, target.position);
        Assert.Equal(0, target.velocity.x);

        Engine.Press("P1Kick");
        Run(Scenes.Frame);
        Engine.Contact(sword, target.gameObject, target.position);
        Assert.Equal(100, target.velocity.x);
        Assert.Equal(5, target.velocity.y);

        Run(0.4f);
        target.velocity = Vector2.zero;
        Engine.Contact(sword, target.gameObject, target.position);
        Assert.Equal(0, target.velocity.x);
    }

    [Fact]
    public void The_AI_walks_toward_a_far_opponent_and_swings_when_near()
    {
        Fight("changeToPvc");
        PlayerController ai = Fighter("Player2_AI");
        BT_Behave board = ai.GetComponent<BT_Behave>();
        // Read straight after Fight with no Run: the AI is already moving left at more than 1.
        Assert.True(ai.CenterOfWeight.velocity.x < -1.0f);
        Assert.False(board.Get<bool>("top_swinging") || board.Get<bool>("low_swinging"));

        // Placing the AI at x = -1 brings it near enough that within 0.1 s a swing flag is set and
        // approach is cleared.
        ai.CenterOfWeight.position = new Vector2(-1, 0);
        Run(0.1f);
        Assert.True(board.Get<bool>("top_swinging") || board.Get<bool>("low_swinging"));
        Assert.False(board.Get<bool>("approach"));
        Rigidbody2D sword = At("Player2_AI(Clone)/Body/Sword").GetComponent<Rigidbody2D>();
        // Zeroed so that the later speed over 1 comes from the swing; meanwhile the body has
        // slowed to under 1.
        sword.velocity = Vector2.zero;
        Run(0.3f);
        Assert.True(sword.velocity.magnitude > 1.0f);
        Assert.True(Mathf.Abs(ai.CenterOfWeight.velocity.x) < 1.0f);
    }

    [Fact]
    public void A_sword_on_the_other_side_bleeds_the_fighter_to_death_and_the_fight_hears_of_it()
    {
        Fight("changeToPvp");
        PlayerController p2 = Fighter("Player2");
        GameObject head = At("Player2(Clone)/Body/Head");

        // A fighter's own sword on its own head makes no Blood clone; only the wound from the
        // other player does.
        Engine.Contact(At("Player2(Clone)/Body/Sword"), head, head.transform.position);
        Assert.Null(At("Player2(Clone)/Body/Head/Blood(Clone)"));

        Wound("Player1", "Player2");
        GameObject blood = At("Player2(Clone)/Body/Head/Blood(Clone)");
        // The blood appears under the head at the head's height.
        Assert.Equal(head.transform.position.y, blood.transform.position.y);
        Run(0.5f);
        // After half a second of bleeding, health is between 80 and 95, and the bar's fill range
        // is that health range divided by 100.
        Assert.InRange(p2.CurrentHealth, 80, 95);
        Assert.InRange(Find<SceneScript>().P2HealthBar.GetComponent<Image>().fillAmount, 0.8f, 0.95f);

        // With health at 1, 0.1 s of bleeding ends the fighter: its controller is disabled, blood
        // emission stops and the round panel names the winner.
        p2.CurrentHealth = 1;
        Run(0.1f);
        Assert.False(p2.enabled);
        Assert.False(blood.GetComponent<ParticleSystem>().emission.enabled);
        Assert.Equal("Player 1 wins!", Find<SceneScript>().menu_controller.RoundEndPanel.primary.text);
    }

    [Fact]
    public void A_faster_sword_makes_more_blood()
    {
        Fight("changeToPvp");
        BleedController bleeding = At("Player2(Clone)/Body/Head").GetComponent<BleedController>();
        Wound("Player1", "Player2");
        Run(Scenes.Frame);
        // getDamage is read as a running total, so the second reading minus this one is the share
        // from the second wound.
        float still = bleeding.getDamage();

        Transform sword = At("Player1(Clone)/Body/Sword").transform;
        // Moving the sword 0.2 in x on each of four frames gives it speed before the second wound.
        for (int i = 0; i < 4; i++)
        {
            sword.position = sword.position + new Vector3(0.2f, 0, 0);
            Run(Scenes.Frame);
        }
        Wound("Player1", "Player2");
        Run(Scenes.Frame);
        Assert.True(bleeding.getDamage() - still > 2 * still);
    }

    [Fact]
    public void Two_round_wins_take_the_match_and_the_victory_screen_restarts_or_leaves()
    {
        Fight("changeToPvp");
        SceneScript scene = Find<SceneScript>();
        // Health 0.1 lets a single wound end the round within 0.1 s; each round won adds one child
        // token to win_tracker_1.
        Fighter("Player2").CurrentHealth = 0.1f;
        Wound("Player1", "Player2");
        Run(0.1f);
        Assert.Equal("Player 1 wins!", scene.menu_controller.RoundEndPanel.primary.text);
        Assert.Equal(1, scene.win_tracker_1.transform.childCount);

        // 2.7 s after the first win, round 2 has begun, and its start panel is round_panels[1].
        Run(2.7f);
        Assert.Equal(2, Find<FightScript>().current_round);
        Assert.True(scene.menu_controller.RoundStartPanel.round_panels[1].activeSelf);
        Fighter("Player2").CurrentHealth = 0.1f;
        Wound("Player1", "Player2");
        // The second round win brings up the win screen within 1.7 s, with two tokens in the
        // tracker.
        Run(1.7f);
        Assert.True(scene.menu_controller.WinScreen.gameObject.activeSelf);
        Assert.Equal("Player 1 wins!", scene.menu_controller.WinScreen.WinText.text);
        Assert.Equal(2, scene.win_tracker_1.transform.childCount);

        // reloadFight restarts at round 1 with the tracker emptied and the win screen hidden,
        // checked 1.2 s later.
        scene.reloadFight();
        Run(1.2f);
        Assert.Equal(1, Find<FightScript>().current_round);
        Assert.Equal(0, scene.win_tracker_1.transform.childCount);
        Assert.False(scene.menu_controller.WinScreen.gameObject.activeSelf);

        // LoadMenu reaches the "Menu" scene within 0.6 s, and the fight's health bar is no longer
        // active.
        scene.LoadMenu();
        Run(0.6f);
        Assert.Equal("Menu", Scene);
        Assert.False(scene.P1HealthBar.activeSelf);
    }

    [Fact]
    public void A_round_win_gives_its_token_to_the_tracker_the_battle_was_given()
    {
        Fight("changeToPvp");
        SceneScript scene = Find<SceneScript>();
        // A cloned tracker runs one frame before initializeBattle is given it, and the round's
        // token must go there, not to the scene's own tracker.
        WinTracker tracker = Object.Instantiate(scene.win_tracker_1.gameObject).GetComponent<WinTracker>();
        Run(Scenes.Frame);
        Find<FightScript>().initializeBattle(3, tracker, scene.win_tracker_2);
        Fighter("Player2").CurrentHealth = 0.1f;
        Wound("Player1", "Player2");
        Run(0.1f);
        Assert.Equal(1, tracker.transform.childCount);
        Assert.Equal(0, scene.win_tracker_1.transform.childCount);
    }

    [Fact]
    public void One_win_against_the_sandbag_takes_the_match()
    {
        Fight("changeToPvs");
        SceneScript scene = Find<SceneScript>();
        // In this mode player two's health bar is inactive, and one win shows the win screen
        // within 1.7 s.
        Assert.False(scene.P2HealthBar.activeSelf);
        Fighter("Sandbag").CurrentHealth = 0.1f;
        Wound("Player1", "Sandbag");
        Run(1.7f);
        Assert.Equal("Player 1 wins!", scene.menu_controller.WinScreen.WinText.text);
    }

    [Fact]
    public void Cancel_pauses_the_fight_and_cancel_again_resumes_it()
    {
        Fight("changeToPvp");
        MenuOverlayScript menu = Find<SceneScript>().menu_controller;
        Engine.Press("Cancel");
        // Time still advances in Run while timeScale is 0, so the pause screen can be checked
        // after it.
        Run(0.5f);
        Assert.True(menu.PauseScreen.gameObject.activeSelf);
        Assert.Equal("Paused", menu.PauseScreen.pause_text.text);
        Assert.Equal(0, Time.timeScale);

        Engine.Press("Cancel");
        Run(Scenes.Frame);
        Assert.False(menu.PauseScreen.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}
