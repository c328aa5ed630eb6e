// The rules the GamePlay jobs rest on, and checks for the faults mended in the scripts.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the ring with Ring() and then drives it by calling the HUD handlers and
/// animation methods directly. It advances game time with Engine.Run or Engine.Tick and checks the
/// animator parameters and the static GameConstants values that the scripts share.
/// </summary>
public class MatchRuleTests : EngineTest
{
    /// <summary>
    /// This is read anew on each use, so after a swap it gives the animator that the shared
    /// instance now holds.
    /// </summary>
    static Animator PlayerAnimator { get { return playerAnimation.Share.animator; } }
    static Animator EnemyAnimator { get { return AiAnimation.Share.animator; } }

    [Fact]
    public void AttackGate_ASecondPressWithinTheCooldownIsRefusedThenAllowed()
    {
        RingScene ring = Ring();
        ring.hud.ButtonHook_Left_Right();
        Engine.Run(0.4f);
        // Both fighters idle again, as their waits leave them: only the cooldown is left.
        playerCombat.currentState = playerCombat.myPlayerState.idle;
        AiScript.currentState = AiScript.EnemyState.idle;
        // The flag is cleared so that a refused press shows up as attack staying false.
        PlayerAnimator.SetBool("attack", false);
        ring.hud.Button_DoublePunch();
        Assert.False(PlayerAnimator.GetBool("attack"));
        // The refused press came 0.4 s after the first hook and this one comes 0.52 s after it, so
        // the cooldown must end somewhere between those two times.
        Engine.Run(0.12f);
        ring.hud.Button_DoublePunch();
        // Attack was cleared before, so a blend of 6 shows that this second double punch went
        // through.
        Assert.Equal(6f, PlayerAnimator.GetFloat("AttackBlend"));
    }

    /// <summary>
    /// The test covers both sides of the gate, an enemy in its attack state and a player already
    /// attacking. Either case must leave attack unset and record no hit on the enemy.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AttackGate_RefusedWhileTheEnemyIsBusyOrThePlayerAttacks(bool enemyBusy)
    {
        RingScene ring = Ring();
        if (enemyBusy)
        {
            AiScript.currentState = AiScript.EnemyState.attack;
        }
        else
        {
            playerCombat.currentState = playerCombat.myPlayerState.attack;
        }
        ring.hud.Button_Jab_Cross();
        Assert.False(PlayerAnimator.GetBool("attack"));
        Assert.False(playerAnimation.Share.hitOnEnemy);
    }

    /// <summary>
    /// Each row gives an impact type, the delay before its impact flag is expected, and whether
    /// GetUp is set at once.
    /// </summary>
    [Theory]
    [InlineData(1, 0.25f, false)]
    [InlineData(7, 0.6f, false)]
    [InlineData(15, 0f, false)]
    [InlineData(31, 0f, true)]
    [InlineData(33, 0.6f, true)]
    public void PlayerImpact_LandsAfterTheDelayOfItsType(int type, float delay, bool getUp)
    {
        Ring();
        playerAnimation.Share.Impact(type);
        Assert.Equal(getUp, PlayerAnimator.GetBool("GetUp"));
        // The flag is checked 0.06 s before the delay and again 0.04 s after it (delay - 0.06 +
        // 0.1). For type 7 that brackets its 0.6 s delay between 0.54 s and 0.64 s. Rows with a
        // delay of 0 must show the impact without any time passing.
        if (delay > 0)
        {
            Engine.Run(delay - 0.06f);
            Assert.False(PlayerAnimator.GetBool("impact"));
            Engine.Run(0.1f);
        }
        Assert.True(PlayerAnimator.GetBool("impact"));
        // The blend carries the impact type number itself.
        Assert.Equal(type, PlayerAnimator.GetFloat("ImpactBlend"));
    }

    [Fact]
    public void PlayerDamage_StopsAtZeroStoresTheActiveFightersLifeKillsAndStopsMovement()
    {
        RingScene ring = Ring();
        GameConstants.CurrentActivePlayer = 2; // as after a substitution
        GameConstants.playerLife = 3;
        // The loop runs until the enemy's punch sets hitOnPlayer, so that the DamageDone call
        // below lands on the player.
        MatchTests.RunUntil(() => playerAnimation.Share.hitOnPlayer, 3.1f); // the enemy's punch
        playerAnimation.Share.DamageDone(false);
        Assert.Equal(0f, GameConstants.playerLife);
        // Fighter 2's life sits at index 1, so CurrentActivePlayer counts from 1 while
        // Players_Life counts from 0. The other two fighters keep 100.
        Assert.Equal(new float[] { 100, 0, 100 }, GameConstants.Players_Life);
        Assert.True(GameConstants.isPlayerDead);
        // Death is checked a second later, not at once.
        Engine.Run(1f);
        Assert.True(PlayerAnimator.GetBool("death"));
        Vector3 before = ring.player.transform.position;
        // A joystick held for half a second must not move a dead fighter.
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        Assert.Equal(before, ring.player.transform.position);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EnemyPunch_ACoveredPlayerDefendsItAndTheBlockOpensPastTheDefendableCount()
    {
        RingScene ring = Ring();
        ring.hud.blockPressed();
        // The player blocks first, then the enemy punches totalPunchesDefendable times. Each punch
        // must count as defended, bring neither a hit nor an impact, and leave the block held.
        for (int i = 1; i <= GameConstants.totalPunchesDefendable; i++)
        {
            MatchTests.RunUntil(() => AiScript.currentState == AiScript.EnemyState.attack, 4f);
            Assert.Equal(i, playerAnimation.totalPunchDefended);
            Assert.False(playerAnimation.Share.hitOnPlayer);
            // The extra second lets a late impact show before the check. It also gives the enemy
            // time to leave its attack state, since RunUntil returns without ticking if that state
            // still holds.
            Engine.Run(1f);
            Assert.False(PlayerAnimator.GetBool("impact"));
            Assert.True(ring.hud.isBlocked);
        }
        // On the first punch past the count, a single tick later the block must be open with
        // block_3 playing, while life still reads 100.
        MatchTests.RunUntil(() => AiScript.currentState == AiScript.EnemyState.attack, 4f);
        Engine.Tick();
        Assert.False(ring.hud.isBlocked);
        Assert.True(ring.player.GetComponent<Animation>().IsPlaying("block_3"));
        Assert.Equal(100f, GameConstants.playerLife);
    }

    [Fact]
    public void EnemyLife_StopsAtZeroIsStoredAndTheEnemyPlaysDeathAndItsSound()
    {
        RingScene ring = Ring();
        // A life of 3 is below the 5 that one hit takes, so the check for 0 shows that life stops
        // at zero instead of going negative.
        GameConstants.enemyLife = 3;
        ring.hud.Button_DoublePunch();
        Engine.Run(0.3f);
        // Console.Out is swapped only around DamageDone, and Debug.Log writes to the console, so
        // only that call's log lines are searched.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        playerAnimation.Share.DamageDone(false);
        Console.SetOut(console);
        Assert.DoesNotContain("no receiver", log.ToString()); // the death sound's SendMessage
        Assert.Equal(0f, GameConstants.enemyLife);
        Assert.Equal(0f, GameConstants.Enemies_Life[0]);
        Assert.True(EnemyAnimator.GetBool("death"));
        // The enemy's animation script must be switched off by the death.
        Assert.False(AiAnimation.Share.enabled);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void Pickup_NoneWhileDisabledOrWhileTheEnemyHoldsTheWeapon()
    {
        RingScene ring = Ring();
        ring.level.Deactivate_PickupItems(); // as during a substitution
        // The chair is put onto the player and one tick is run, which is enough to pick it up
        // whenever pickups are on.
        ring.chair.transform.position = ring.player.transform.position;
        Engine.Tick();
        Assert.False(GameConstants.canAttackWithWeapon);
        ring.level.Activate_PickupItems();
        AiWeaponController._instance.AssignToHand(ring.chair); // as the enemy's weapon strike takes it
        // This time the player is moved onto the chair that the enemy now holds.
        ring.player.transform.position = ring.chair.transform.position;
        Engine.Tick();
        Assert.False(GameConstants.canAttackWithWeapon);
    }

    [Fact]
    public void SubButtons_StayDisabledNearTheBench()
    {
        RingScene ring = Ring();
        // The test sets the player at (-4, 0, -4) and runs 10.2 s, which is past the point where
        // MatchTests sees a substitute button turn on. The buttons must stay off anyway.
        ring.player.transform.position = new Vector3(-4, 0, -4);
        Engine.Run(10.2f);
        for (int i = 0; i < GameConstants.TotalPlayers; i++)
        {
            Assert.False(ring.hud.substituteButton.transform.GetChild(i).GetComponent<UIButton>().isEnabled);
        }
    }

    [Fact]
    public void Block_IsForcedOpenPastTheDefendableCount()
    {
        RingScene ring = Ring();
        Animation legacy = ring.player.GetComponent<Animation>();
        ring.hud.blockPressed();
        // At exactly the defendable count the block still holds, and one more punch makes it open
        // on the next tick.
        playerAnimation.totalPunchDefended = GameConstants.totalPunchesDefendable;
        Engine.Tick();
        Assert.True(legacy.IsPlaying("block_1"));
        playerAnimation.totalPunchDefended++;
        Engine.Tick();
        Assert.True(legacy.IsPlaying("block_3"));
        Assert.False(ring.hud.isBlocked);
    }

    /// <summary>
    /// Each debug key sets a bool on the test fighter's animator and a BlendValue. M sets death
    /// with a blend of 0.
    /// </summary>
    [Theory]
    [InlineData(KeyCode.S, "attack", 0.166f)]
    [InlineData(KeyCode.Z, "attack", 0.333f)]
    [InlineData(KeyCode.X, "attack", 0.5f)]
    [InlineData(KeyCode.Space, "impact", 0.66f)]
    [InlineData(KeyCode.D, "dodge", 0.66f)]
    [InlineData(KeyCode.M, "death", 0f)]
    public void DebugKeys_PlayTheirAnimation(KeyCode key, string animation, float blend)
    {
        Animator test = Ring().testFighter.GetComponent<Animator>();
        Engine.HoldKey(key, true);
        Engine.Tick();
        Assert.True(test.GetBool(animation));
        Assert.Equal(blend, test.GetFloat("BlendValue"));
    }

    // Mended: Sprint applied Time.deltaTime twice.
    [Fact]
    public void Sprint_CoversSprintSpeedTimesMoveSpeedPerSecond()
    {
        RingScene ring = Ring();
        // The enemy is placed 10 units along z, so the sprint heads along z. The 1 s run must then
        // gain between 1.2 and 1.8 units.
        ring.enemy.transform.position = new Vector3(0, 0, 10);
        playerMovement._instance.sprint = true; // as AttackCombo does with the enemy far
        float start = ring.player.transform.position.z;
        Engine.Run(1f);
        Assert.InRange(ring.player.transform.position.z - start, 1.2f, 1.8f);
    }

    // Mended: the substitute buttons showed the wrong fighter's life.
    [Fact]
    public void SubButtons_ShowEachReservesLife()
    {
        // The lives are set before Ring(), so the HUD reads them while the scene is built. Each
        // fill is life / 100 to 4 decimals, so 40 gives 0.4.
        GameConstants.Players_Life = new float[] { 100, 40, 70 };
        RingScene ring = Ring();
        Assert.Equal(0.4f, ring.hud.subProgress[1].fillAmount, 4);
        Assert.Equal(0.7f, ring.hud.subProgress[2].fillAmount, 4);
    }

    // Mended: a single tap on the left end played the double punch.
    [Fact]
    public void LeftEndTap_PlaysTheJabAfter02s()
    {
        RingScene ring = Ring();
        // The mouse stays at one point for both press and release, which makes the input a tap
        // rather than a swipe.
        Engine.SetMousePosition(new Vector3(200, 100, 0));
        ring.hud.leftEndSwipePressed();
        ring.hud.leftEndSwipeReleased();
        // No attack starts on the tap itself. The 0.22 s run leaves 0.02 s past the 0.2 s delay,
        // and the blend of 1 is the jab.
        Assert.False(PlayerAnimator.GetBool("attack"));
        Engine.Run(0.22f);
        Assert.True(PlayerAnimator.GetBool("attack"));
        Assert.Equal(1f, PlayerAnimator.GetFloat("AttackBlend"));
    }

    // Mended: StopImpact did not stop the impact that Impact started.
    [Fact]
    public void EnemyStopImpact_StopsThePendingImpact()
    {
        Ring();
        AiAnimation.Share.Impact(1);
        // StopImpact comes in the same frame as Impact, before any time passes. The 0.3 s run then
        // shows that the pending impact never lands.
        AiAnimation.Share.StopImpact();
        Engine.Run(0.3f);
        Assert.False(EnemyAnimator.GetBool("impact"));
    }
}
