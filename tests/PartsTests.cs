/*
 * Exercises the fighters' physics and body components in a PvP arena set up by Fight. Most tests
 * force a position, rotation, velocity or contact, step the loop, and read the component's state
 * back. Engine.Contact reports a collision at a chosen point. Run(Scenes.Frame) advances
 * Scenes.Frame seconds' worth of frames, so per-frame updates see the forced values. Standing is a
 * minimal BodyState for asking Crouching's rules about a start state other than itself.
 */
using UnityEngine;
using Xunit;

/* The fight's physics parts, on the fighters and scenes that the example builds. */
public class PartsTests : GameTest
{
    /// <summary>
    /// Refuses every start and blocks nothing, so it is used only as the state that
    /// Crouching.canStartFrom is asked to start from.
    /// </summary>
    class Standing : BodyState
    {
        public override void initialize() { state_name = "standing"; }
        public override string returnsTo() { return "standing"; }
        public override bool doesThisBlock(MovementSkill skill) { return false; }
        public override bool canStartFrom(BodyState state, MovementSkill skill) { return false; }
    }

    [Fact]
    public void Each_sides_kick_launches_the_opponent_away_with_its_own_lift()
    {
        Fight("changeToPvp");
        Rigidbody2D target = Fighter("Player1").CenterOfWeight;
        // The kick axis is held for Player2 before its sword touches Player1's centre of weight.
        // The expected launch is 100 toward −x with a lift of 15.
        Engine.HoldAxis("P2Kick", -1);
        Run(Scenes.Frame);
        Engine.Contact(At("Player2(Clone)/Body/Sword"), target.gameObject, target.position);
        Assert.Equal(-100, target.velocity.x);
        Assert.Equal(15, target.velocity.y);
    }

    [Fact]
    public void The_impact_push_runs_away_from_the_contact_on_the_target_layers_only()
    {
        Fight("changeToPvp");
        Rigidbody2D sword = At("Player1(Clone)/Body/Sword").GetComponent<Rigidbody2D>();
        // The contact point lies one unit to +x of the sword, so a push away from it points along
        // −x, giving (−5, 0). A contact on its own fighter's body leaves the zeroed velocity at 0.
        Vector2 point = sword.position + new Vector2(1, 0);

        sword.velocity = Vector2.zero;
        Engine.Contact(sword.gameObject, At("Player1(Clone)/Body"), point);
        Assert.Equal(0, sword.velocity.x);

        Engine.Contact(sword.gameObject, At("Player2(Clone)/Body"), point);
        Assert.Equal(-5, sword.velocity.x, 3);
        Assert.Equal(0, sword.velocity.y, 3);
    }

    [Fact]
    public void Sparks_stop_after_a_tenth_of_a_second_of_game_time()
    {
        Fight("changeToPvp");
        GameObject sword = At("Player1(Clone)/Body/Sword");
        ParticleSystem sparks = At("Player1(Clone)/Body/Sword/Sparks").GetComponent<ParticleSystem>();
        Assert.False(sparks.emission.enabled);

        // Cancel is pressed before the sword-on-sword contact. Until the next press, the sparks
        // stay on through 30 frames (0.5 s).
        Engine.Press("Cancel");
        Run(Scenes.Frame);
        Engine.Contact(sword, At("Player2(Clone)/Body/Sword"), sword.transform.position);
        Assert.True(sparks.emission.enabled);
        Run(0.5f);
        Assert.True(sparks.emission.enabled);

        Engine.Press("Cancel");
        // After the second press the sparks are still on at 3 frames (0.05 s) and off by 9 frames
        // (0.15 s) in all, which brackets a tenth of a second.
        Run(0.05f);
        Assert.True(sparks.emission.enabled);
        Run(0.1f);
        Assert.False(sparks.emission.enabled);
    }

    [Fact]
    public void A_hat_breaks_off_on_a_hit_from_the_other_side_and_falls_silent()
    {
        Fight("changeToPvp");
        Find<RandomTaunter>().enabled = false;
        GameObject hat = At("Player1(Clone)/Body/Head/Hat");
        Engine.Contact(At("Player1(Clone)/Body/Sword"), hat, hat.transform.position);
        Assert.NotNull(hat.transform.parent);

        Engine.Contact(At("Player2(Clone)/Body/Sword"), hat, hat.transform.position);
        // After a hit from the other side and one more step, the hat is unparented. It is on layer
        // 0, has mass 2, and has lost its joint and its hit sound.
        Run(Scenes.Frame);
        Assert.Null(hat.transform.parent);
        Assert.Equal(0, hat.layer);
        Assert.Equal(2, hat.GetComponent<Rigidbody2D>().mass);
        Assert.Null(hat.GetComponent<FixedJoint2D>());
        Assert.Null(hat.GetComponent<HitSound>());
        Assert.Equal(new Vector3(-3, 1.5f, 0).y, hat.transform.position.y);
    }

    [Fact]
    public void Limbs_turn_the_short_way_round_and_mirrored_ones_the_other_way()
    {
        Fight("changeToPvp");
        Transform arm = At("Player1(Clone)/Body/RightArm").transform;
        Rigidbody2D forearm = At("Player1(Clone)/Body/RightArm/Forearm").GetComponent<Rigidbody2D>();

        // An arm angle of 10° spins the forearm positive. 350° is the same pose as −10°, so the
        // short way round is negative.
        arm.rotation = Quaternion.Euler(0, 0, 10);
        Run(Scenes.Frame);
        Assert.True(forearm.angularVelocity > 0);
        arm.rotation = Quaternion.Euler(0, 0, 350);
        Run(Scenes.Frame);
        Assert.True(forearm.angularVelocity < 0);
        // Flipping the forearm 180° about y mirrors it, so the same 350° arm angle then gives
        // positive spin.
        forearm.transform.rotation = Quaternion.Euler(0, 180, 0);
        Run(Scenes.Frame);
        Assert.True(forearm.angularVelocity > 0);
    }

    [Fact]
    public void Heads_turn_toward_the_other_head()
    {
        Fight("changeToPvp");
        Transform head = At("Player1(Clone)/Body/Head").transform;
        Transform other = At("Player2(Clone)/Body/Head").transform;
        Run(Scenes.Frame);
        Assert.Equal(0, head.rotation.eulerAngles.z, 3);

        // With the other head moved to (3, 7), both heads read 45°, so each turns toward the
        // other.
        other.position = new Vector3(3, 7, 0);
        Run(Scenes.Frame);
        Assert.Equal(45, head.rotation.eulerAngles.z, 3);
        Assert.Equal(45, other.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void The_ground_check_and_the_shadow_keep_to_the_floor()
    {
        Fight("changeToPvp");
        PlayerController p1 = Fighter("Player1");
        Run(Scenes.Frame);
        Assert.True(p1.onGround && p1.nearGround);

        // At y 0.5 the fighter is off the ground but still near it, and the shadow stays at y −1.
        // At y 1 both checks are false.
        p1.CenterOfWeight.position = new Vector2(-3, 0.5f);
        Run(Scenes.Frame);
        Assert.False(p1.onGround);
        Assert.True(p1.nearGround);
        Assert.Equal(-1, At("Player1(Clone)/Body/Shadow").transform.position.y);

        p1.CenterOfWeight.position = new Vector2(3, 1);
        Run(Scenes.Frame);
        Assert.False(p1.onGround || p1.nearGround);
    }

    [Fact]
    public void Blood_flows_for_the_first_phase_and_is_gone_after_the_second()
    {
        Fight("changeToPvp");
        Wound("Player1", "Player2");
        ParticleSystem blood = At("Player2(Clone)/Body/Head/Blood(Clone)").GetComponent<ParticleSystem>();
        BleedController bleeding = At("Player2(Clone)/Body/Head").GetComponent<BleedController>();
        // Emission is still on at 294 frames (4.9 s) and off at 306 (5.1 s), with damage 0 and one
        // bleeder counted. Five seconds more destroy the blood and clear the count.
        Run(4.9f);
        Assert.True(blood.emission.enabled);
        Run(0.2f);
        Assert.False(blood.emission.enabled);
        Assert.Equal(0, bleeding.getDamage());
        Assert.Equal(1, bleeding.bleeder_count);
        Run(5);
        // Unity's overloaded == reports a destroyed object as null while the C# reference remains.
        // Assert.Null would compare only the reference.
        Assert.True(blood == null);
        Assert.Equal(0, bleeding.bleeder_count);
    }

    [Fact]
    public void A_stagger_approaches_its_speed_and_snaps_to_it()
    {
        Fight("changeToPvp");
        Stagger stagger = Fighter("Player1").GetComponent<Stagger>();
        // start(-1) staggers toward −x. The first handleMoving call sets the speed to −0.5, and
        // twelve more reach exactly −6 with y 0, so the speed snaps to its target.
        stagger.start(-1);
        Assert.True(stagger.triggered);
        Vector2 speed = new Vector2(0, 0);
        stagger.handleMoving(1, 1, ref speed);
        Assert.Equal(-0.5f, speed.x, 3);
        for (int i = 0; i < 12; i++)
        {
            stagger.handleMoving(1, 1, ref speed);
        }
        Assert.Equal(-6, speed.x);
        Assert.Equal(0, speed.y);
        stagger.stop();
        Assert.False(stagger.triggered);
    }

    [Fact]
    public void Crouching_starts_only_from_standing_while_walking_or_jumping_and_blocks_every_skill()
    {
        Fight("changeToPvp");
        PlayerController p1 = Fighter("Player1");
        Crouching crouching = p1.GetComponent<Crouching>();
        Standing standing = p1.gameObject.AddComponent<Standing>();
        Run(Scenes.Frame);
        Walking walking = p1.GetComponent<Walking>();
        Jumping jumping = p1.GetComponent<Jumping>();

        Assert.True(crouching.canStartFrom(standing, walking));
        Assert.True(crouching.canStartFrom(standing, jumping));
        Assert.False(crouching.canStartFrom(crouching, walking));
        Assert.True(crouching.doesThisBlock(walking));
        Assert.Equal("standing", crouching.returnsTo());
    }

    [Fact]
    public void The_weapon_deals_damage_once_a_swing()
    {
        Fight("changeToPvp");
        WeaponCollisionHandler weapon = At("Player1(Clone)/Body/Sword").GetComponent<WeaponCollisionHandler>();
        // The sword starts out ignoring damage. resetDamageDealt clears that flag and
        // setIgnoreDamage sets it again, which fits one hit per swing.
        Assert.True(weapon.getIgnoreDamage());
        weapon.resetDamageDealt();
        Assert.False(weapon.getIgnoreDamage());
        weapon.setIgnoreDamage();
        Assert.True(weapon.getIgnoreDamage());
        Assert.Equal(10, weapon.getDamage());
    }

    [Fact]
    public void The_menu_selector_spins_twenty_degrees_a_second()
    {
        // 96 frames reach the menu. Over the next 60 frames the selector's z angle should grow by
        // 20, checked to one decimal.
        Run(1.6f);
        Transform selector = At("Selector").transform;
        float before = selector.rotation.eulerAngles.z;
        Run(1);
        Assert.Equal(20, selector.rotation.eulerAngles.z - before, 1);
    }
}
