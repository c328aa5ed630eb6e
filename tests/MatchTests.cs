// One short test for each job of the GamePlay scene, run in the ring that Scenes.BuildRing builds.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives one gameplay job end to end through the HUD handlers and game time, then checks
/// animators, positions and the shared GameConstants. Most also require Engine.exceptions to stay
/// empty.
/// </summary>
public class MatchTests : EngineTest
{
    /// <summary>
    /// These are the AttackBlend values a combo may play; the combo checks accept any one of them.
    /// </summary>
    static readonly float[] ComboAttacks = { 11, 12, 13, 30, 31, 32, 33 };

    /// <summary>Ticks until the condition holds; fails after the given seconds of game time.</summary>
    internal static void RunUntil(Func<bool> condition, float seconds)
    {
        // The end is fixed from Time.time on entry. The condition is tested before every tick, so
        // a condition that is already true returns without advancing time. The assert fails once
        // game time reaches the end with the condition still false.
        float end = Time.time + seconds;
        while (!condition())
        {
            Assert.True(Time.time < end, "timed out");
            Engine.Tick();
        }
    }

    static Animator PlayerAnimator { get { return playerAnimation.Share.animator; } }
    static Animator EnemyAnimator { get { return AiAnimation.Share.animator; } }

    [Fact]
    public void PunchButtonPlaysTheAttackTheEnemyReactsAndTheHitLands()
    {
        Ring().hud.Button_Jab_Cross();
        // The button may play either blend; the tutorial test shows 1 on the first press and 4 on
        // the next.
        Assert.Contains(PlayerAnimator.GetFloat("AttackBlend"), new[] { 1f, 4f });
        Assert.True(PlayerAnimator.GetBool("attack"));
        Engine.Run(0.3f);
        Assert.True(EnemyAnimator.GetBool("impact"));
        playerAnimation.Share.DamageDone(false); // the contact frame
        // One hit takes 5 from the enemy's starting life of 100.
        Assert.Equal(95f, GameConstants.enemyLife);
        Engine.Run(0.5f);
        // By 0.8 s after the press the attack flag has cleared and the player is back to idle.
        Assert.False(PlayerAnimator.GetBool("attack"));
        Assert.Equal(playerCombat.myPlayerState.idle, playerCombat.currentState);
        Assert.Empty(Engine.exceptions);
    }

    /// <summary>
    /// Walks the player with the joystick onto the chair, laid 1.5 units to the camera's right.
    /// </summary>
    internal static void WalkOntoTheChair(RingScene ring)
    {
        Engine.SetAxis("Horizontal", 1);
        Engine.Tick(); // the joystick is read; the camera holds still while the player moves
        // The flattened camera right is the way a Horizontal of 1 moves the player, as the
        // joystick test checks. A chair placed 1.5 units that way therefore lies on the walking
        // path.
        Vector3 right = ring.entranceCamera.transform.TransformDirection(Vector3.right);
        ring.chair.transform.position = ring.player.transform.position + new Vector3(right.x, 0, right.z).normalized * 1.5f;
        // Up to 3 s of walking is allowed for the pickup to happen.
        RunUntil(() => GameConstants.canAttackWithWeapon, 3);
        // The stick is released and one tick is run so that the player stops before the caller
        // presses anything.
        Engine.SetAxis("Horizontal", 0);
        Engine.Tick();
    }

    /// <summary>Presses once both fighters are idle and the cooldown is over.</summary>
    internal static void PressWhenReady(Action press)
    {
        // These are the three gates that MatchRuleTests shows can refuse an attack: enemy idle,
        // player idle and the cooldown. The 5 s limit covers an enemy strike and the cooldown.
        RunUntil(() => AiScript.currentState == AiScript.EnemyState.idle && playerCombat.currentState == playerCombat.myPlayerState.idle && ActionSwipeListener.instance.canAttack, 5);
        press();
    }

    [Theory]
    [InlineData(false, 7)]
    [InlineData(true, 33)]
    public void WalkingOntoAWeaponPicksItUpAndAPunchButtonStrikesWithIt(bool table, int attack)
    {
        RingScene ring = Ring();
        // A value of false gives a chair-type weapon with attack 7, and true gives a table with
        // attack 33.
        ring.chair.GetComponent<PickItemManager>().isTable = table;
        WalkOntoTheChair(ring);
        Assert.Equal(table, GameConstants.isWeaponTable);
        ring.hud.ButtonHook_Left_Right();
        // The chair's new parent shows that the press put the weapon in the active fighter's hand.
        Assert.Equal(ring.level.Players[0].transform, ring.chair.transform.parent);
        // The weapon strike is not played on the press; it shows only after the 0.75 s run.
        Assert.False(PlayerAnimator.GetBool("attack"));
        Engine.Run(0.75f);
        Assert.Equal(attack, PlayerAnimator.GetFloat("AttackBlend"));
        Assert.True(GameConstants.attackingWithWeapon);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ComboButtonShowsWhenTheCircleIsFullAndPlaysACombo()
    {
        RingScene ring = Ring();
        for (int i = 0; i < 10; i++) // each hit fills a tenth of the circle
        {
            ring.hud.Button_DoublePunch();
            // The 0.8 s after each press lets the attack and its cooldown finish before the next
            // press.
            Engine.Run(0.8f);
        }
        // One more tick lets the HUD show the combo button after the last hit.
        Engine.Tick();
        Assert.True(ring.hud.comboButton.activeSelf);
        ring.hud.AttackCombo();
        // Pressing the combo hides the button at once, while the combo's attack shows only after
        // the 0.32 s run.
        Assert.False(ring.hud.comboButton.activeSelf);
        Engine.Run(0.32f);
        Assert.Contains(PlayerAnimator.GetFloat("AttackBlend"), ComboAttacks);
        Assert.True(PlayerAnimator.GetBool("attack"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void BlockCoversAndReleaseUncovers()
    {
        RingScene ring = Ring();
        Animation legacy = ring.player.GetComponent<Animation>();
        ring.hud.blockPressed();
        // The press starts block_1 and covers the player at once.
        Assert.True(legacy.IsPlaying("block_1"));
        Assert.True(playerAnimation.isCovered);
        ring.hud.blockReleased();
        // Release plays block_3 at once, but isCovered clears only after the next tick.
        Assert.True(legacy.IsPlaying("block_3"));
        Engine.Tick();
        Assert.False(playerAnimation.isCovered);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void SubstituteWalksToTheBenchSwapsTheFighterAndItsLifeAndTheButtonShowsWhoLeft()
    {
        RingScene ring = Ring();
        // Fighter 2's reserve life is set at index 1 so that the swap can be seen carrying it
        // over.
        GameConstants.Players_Life[1] = 60;
        GameObject button = ring.hud.substituteButton.transform.GetChild(1).gameObject;
        // The checks at 9.6 s and 10.2 s bracket the moment the button turns on.
        Engine.Run(9.6f);
        Assert.False(button.GetComponent<UIButton>().isEnabled);
        Engine.Run(0.6f);
        Assert.True(button.GetComponent<UIButton>().isEnabled);
        Transform player = ring.player.transform;
        Vector3 bench = ring.level.Player_Substitutes[1].transform.position;
        PlayerSubstituteManager swap = ring.player.GetComponentInChildren<PlayerSubstituteManager>();
        PressWhenReady(delegate { ring.hud.Substitute(button); });
        float before = Vector3.Distance(player.position, bench);
        Engine.Run(1f);
        // Over 1 s the player closes on the bench by 0.25 to 0.35 units, about the 0.3 units per
        // second that the joystick test measures.
        Assert.InRange(before - Vector3.Distance(player.position, bench), 0.25f, 0.35f);
        // The walk to the bench may take up to 30 s, and it must end within 1 unit of the bench.
        RunUntil(() => swap.isSubstitutionTriggered, 30);
        Assert.True(Vector3.Distance(player.position, bench) < 1f);
        // The checks at 2.9 s and 3.1 s after arrival bracket the swap.
        Engine.Run(2.9f);
        Assert.True(ring.level.Players[0].activeSelf);
        Engine.Run(0.2f); // the swap, 3 s after reaching the bench
        // Only Players[1] stays active, and it takes the life of 60 set above, so Players and
        // Players_Life share the same indexing from 0.
        Assert.False(ring.level.Players[0].activeSelf || ring.level.Players[2].activeSelf);
        Assert.True(ring.level.Players[1].activeSelf);
        Assert.Equal(60f, GameConstants.playerLife);
        // CurrentActivePlayer, counted from 1, moves from 1 to 2 between 2.8 s and 3.1 s after the
        // swap.
        Engine.Run(2.8f);
        Assert.Equal(1, GameConstants.CurrentActivePlayer);
        Engine.Run(0.3f); // control, 3 s after the swap
        Assert.Equal(2, GameConstants.CurrentActivePlayer);
        Assert.False(swap.isSubstitutionTriggered);
        Engine.Run(3f); // the new fighter sprints in and plays the entry combo
        Assert.Contains(PlayerAnimator.GetFloat("AttackBlend"), ComboAttacks);
        // The button now carries the name and avatar of fighter 1, the one who left the ring.
        Assert.Equal("1", button.name);
        Assert.Equal("w_1", ring.hud.subAvatar[1].spriteName);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PauseOpensThePauseMenuAndHidesTheJoystick()
    {
        // The pause menu prefab comes from the menu scene's container, which the game opens first.
        Scenes.BuildMenu();
        // Loading the level by name builds the ring, and the 0.2 s run lets its scripts start.
        Application.LoadLevel("GamePlay");
        Engine.Run(0.2f);
        ActionSwipeListener.instance.pauseButtonClicked();
        // Exactly one clone of the pause menu must exist.
        Assert.Single(Named("PauseMenu(Clone)"));
        Assert.False(HUDMenu.Share.joystick.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void PlayerDodgesPerPunchAndPlaysDeathOnceDead()
    {
        Ring();
        // A hook_Right dodge uses a BlendValue of 5.
        playerAnimation.Share.Block("hook_Right");
        Assert.True(PlayerAnimator.GetBool("dodge"));
        Assert.Equal(5f, PlayerAnimator.GetFloat("BlendValue"));
        playerAnimation.Share.playRoundBreakAnimation();
        Assert.True(PlayerAnimator.GetBool("walking"));
        Assert.False(PlayerAnimator.GetBool("dodge")); // the round break replaces the dodge
        // Death shows on the animator only after a tick, and it switches the animation script off.
        playerAnimation.Share.Dead();
        Engine.Tick();
        Assert.True(PlayerAnimator.GetBool("death"));
        Assert.False(playerAnimation.Share.enabled);
        playerAnimation.Share.Block("jab"); // a dead fighter doesn't dodge
        Assert.Equal(1f, PlayerAnimator.GetFloat("BlendValue"));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void JoystickMovesRelativeToTheCameraThenIdleFacesTheEnemy()
    {
        RingScene ring = Ring();
        Transform player = ring.player.transform;
        Engine.SetAxis("Horizontal", 1);
        Engine.Tick(); // the joystick is read
        Vector3 right = ring.entranceCamera.transform.TransformDirection(Vector3.right);
        Vector3 start = player.position;
        // One tick's step must equal the camera right times 0.3 times the frame time, to 5
        // decimals in x and z; y is not checked.
        Engine.Tick();
        Vector3 step = player.position - start;
        Assert.Equal(right.x * 0.3f * Engine.FrameTime, step.x, 5);
        Assert.Equal(right.z * 0.3f * Engine.FrameTime, step.z, 5);
        Assert.Equal(LevelManager.GameCameraState.Movement_Focus, LevelManager.cameraState);
        Engine.SetAxis("Horizontal", 0);
        // With the stick released for 3 s, the camera returns to OWN_FOCUS. The height difference
        // is zeroed so that only facing on the ground is compared, and a dot above 0.99 allows
        // about 8 degrees.
        Engine.Run(3f);
        Assert.Equal(LevelManager.GameCameraState.OWN_FOCUS, LevelManager.cameraState);
        Vector3 toEnemy = ring.enemy.transform.position - player.position;
        toEnemy.y = 0;
        Assert.True(Vector3.Dot(player.forward, toEnemy.normalized) > 0.99f);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EnemyStrikesAndDodgesOnlyWhileThePlayerPunches()
    {
        RingScene ring = Ring();
        // Calling Hit directly plays that number as AttackBlend.
        AiAnimation.Share.Hit(3);
        Assert.True(EnemyAnimator.GetBool("attack"));
        Assert.Equal(3f, EnemyAnimator.GetFloat("AttackBlend"));
        // The first Block is refused because the player is not punching. After the double punch
        // starts, the same call dodges with a BlendValue of 1.
        AiAnimation.Share.Block("cross");
        Assert.False(EnemyAnimator.GetBool("dodge"));
        ring.hud.Button_DoublePunch();
        AiAnimation.Share.Block("cross");
        Assert.True(EnemyAnimator.GetBool("dodge"));
        Assert.Equal(1f, EnemyAnimator.GetFloat("BlendValue"));
        AiAnimation.Share.playRoundBreakAnimation();
        Assert.True(EnemyAnimator.GetBool("walking"));
        Assert.False(EnemyAnimator.GetBool("dodge")); // the round break replaces the dodge
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EnemyWalksToTheWeaponAndStrikesWithIt()
    {
        RingScene ring = Ring();
        AiMovement movement = ring.enemy.GetComponent<AiMovement>();
        movement.shouldMoveTowardsWeapon = true;
        // The flag is expected to clear within 5 s, with the enemy stopped within 1.05 units of
        // (3, 0, 0) and holding the chair.
        RunUntil(() => !movement.shouldMoveTowardsWeapon, 5);
        Assert.True(Vector3.Distance(ring.enemy.transform.position, new Vector3(3, 0, 0)) <= 1.05f);
        Assert.Equal(ring.level.Enemies[0].transform, ring.chair.transform.parent);
        Assert.True(EnemyAnimator.GetBool("attack"));
        Assert.Equal(7f, EnemyAnimator.GetFloat("AttackBlend"));
        playerAnimation.Share.DamageDone(false);
        // With the weapon a hit takes 10, twice the 5 of a bare punch.
        Assert.Equal(90f, GameConstants.playerLife);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EnemySubstituteSwapsModelAndLifeAndWalksBackIn()
    {
        RingScene ring = Ring();
        // Substitute number 2 reads its life from index 1, so the 55 set here becomes enemyLife
        // after the swap.
        GameConstants.Enemy_SelectedSubstitute = 2;
        GameConstants.Enemies_Life[1] = 55;
        ring.enemy.GetComponent<AiSubstituteManager>().substitute = true;
        RunUntil(() => AiMovement._instance.shouldWait, 10); // walked up to the reserve
        // The enemy halts 3.9 to 4 units short of the reserve before the swap.
        Assert.InRange(Vector3.Distance(ring.enemy.transform.position, ring.level.Enemy_Substitutes[1].transform.position), 3.9f, 4f);
        RunUntil(() => GameConstants.Enemy_CurrentActive == 2, 10);
        Assert.True(ring.level.Enemies[1].activeSelf);
        Assert.False(ring.level.Enemies[0].activeSelf);
        // After the swap, AiAnimation.Share drives the new model's animator.
        Assert.Same(ring.level.Enemies[1].GetComponent<Animator>(), EnemyAnimator);
        Assert.Equal(55f, GameConstants.enemyLife);
        Assert.True(GameConstants.enemyInSubstitute);
        RunUntil(() => !GameConstants.enemyInSubstitute, 5);
        // The enemy walks back to within 0.2 units of the origin and becomes idle.
        Assert.True(Vector3.Distance(ring.enemy.transform.position, Vector3.zero) < 0.2f);
        Assert.Equal(AiScript.EnemyState.idle, AiScript.currentState);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void CamerasFollowTheirTargetsAndZoom()
    {
        RingScene ring = Ring();
        Transform follow = ring.followCamera.transform;
        Vector3 toPlayer = ring.player.transform.position - follow.position;
        // A dot above 0.999 means the camera aims within about 2.6 degrees of the player, at a
        // ground distance of 10 to 3 decimals.
        Assert.True(Vector3.Dot(follow.forward, toPlayer.normalized) > 0.999f);
        Assert.Equal(10f, new Vector3(toPlayer.x, 0, toPlayer.z).magnitude, 3);
        // Forcing ENEMY_FOCUS makes the entrance camera aim at the object tagged
        // EntranceEnemyFocus on the next tick.
        LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
        Engine.Tick();
        Transform cam = ring.entranceCamera.transform;
        Vector3 toEnemy = GameObject.FindGameObjectWithTag("EntranceEnemyFocus").transform.position - cam.position;
        Assert.True(Vector3.Dot(cam.forward, toEnemy.normalized) > 0.999f);
        ring.entranceCamera.Distance_2nd = 13.2f;
        ring.entranceCamera.ChangeTheDistance();
        // Four ticks sample the zoom while it is under way, and six more sample it after it has
        // stopped.
        Engine.Tick(4);
        Assert.Equal(12f, ring.entranceCamera.distance);
        Engine.Tick(6);
        Assert.Equal(13.5f, ring.entranceCamera.distance); // the zoom stops once past Distance_2nd
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void RingDressingAndEntrancePoseAreRandomPicks()
    {
        RingScene ring = Ring();
        ChangeEnvironment environment = null;
        Transform root = ring.debugTools.transform.parent;
        // The ChangeEnvironment is searched for among the children of debugTools' parent; the
        // first match ends the loop.
        for (int i = 0; i < root.childCount && environment == null; i++)
        {
            environment = root.GetChild(i).GetComponent<ChangeEnvironment>();
        }
        Assert.Same(environment.ringTextures[environment.rndmRing], environment.ringMaterial.mainTexture);
        Assert.Same(environment.arenaTextures[environment.rndmArena], environment.arenaMaterial.mainTexture);
        HashSet<float> poses = new HashSet<float>();
        // If the seven poses are equally likely, the chance of one going unseen in 300 draws is
        // about 1e-19.
        for (int i = 0; i < 300; i++)
        {
            new EntranceSMB().OnStateEnter(PlayerAnimator, new AnimatorStateInfo(), 0);
            poses.Add(PlayerAnimator.GetFloat("BlendValue"));
        }
        Assert.Equal(new HashSet<float> { 0, 1, 2, 3, 4, 5, 6 }, poses);
    }

    [Fact]
    public void DebugButtonsAndKeys()
    {
        RingScene ring = Ring();
        // Each click counts only in the OnGUI of the next frame, so every click is followed by a
        // tick.
        Engine.ClickButton("Win");
        Engine.Tick();
        Assert.Equal(0f, GameConstants.enemyLife);
        Engine.ClickButton("Loss");
        Engine.Tick();
        Assert.Equal(0f, GameConstants.playerLife);
        // Both animators are switched off first, so the Attack button must switch them back on.
        PlayerAnimator.enabled = false;
        EnemyAnimator.enabled = false;
        Engine.ClickButton("Attack");
        Engine.Tick();
        Assert.True(PlayerAnimator.enabled && EnemyAnimator.enabled);
        Animator test = ring.testFighter.GetComponent<Animator>();
        // Holding A switches the test fighter's animator on and starts its attack.
        Engine.HoldKey(KeyCode.A, true);
        Engine.Tick();
        Assert.True(test.enabled);
        Assert.True(test.GetBool("attack"));
        Engine.ClickButton("reset");
        Engine.Tick();
        Assert.Equal("testttt", Engine.loadedLevel);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TutorialButtonsReportEachStepUntilTheTutorialEnds()
    {
        // The mode is set before Ring() so that the scene is built for the tutorial.
        GameConstants.mode = GameConstants.GameMode.TUTORIAL;
        RingScene ring = Ring();
        ActionSwipeListener hud = ring.hud;
        TutorialMenuManager tutorial = TutorialMenuManager.instance;
        PressWhenReady(hud.Button_Jab_Cross);
        Assert.Equal(1f, PlayerAnimator.GetFloat("AttackBlend"));
        Assert.False(tutorial.jabDone); // press again
        PressWhenReady(hud.Button_Jab_Cross);
        Assert.Equal(4f, PlayerAnimator.GetFloat("AttackBlend"));
        Assert.True(tutorial.jabDone);
        // These five presses run through the remaining tutorial steps in order, and each waits
        // until both fighters are idle and the cooldown is over.
        foreach (Action press in new Action[] { hud.ButtonHook_Left_Right, hud.ButtonHook_Left_Right, hud.ButtonUpperCut_Left_Right, hud.ButtonUpperCut_Left_Right, hud.Button_DoublePunch })
        {
            PressWhenReady(press);
        }
        WalkOntoTheChair(ring);
        PressWhenReady(hud.Button_Jab_Cross);
        // Weapon strikes show 0.75 s after the press, as in the weapon test.
        Engine.Run(0.75f);
        Assert.True(tutorial.weaponAttackDone);
        Assert.False(tutorial.tutorialEnded);

        PressWhenReady(delegate { hud.Substitute(hud.substituteButton.transform.GetChild(1).gameObject); });
        RunUntil(() => tutorial.comboDone, 60); // the walk to the bench, the swap and the entry combo
        Assert.True(ring.level.Players[1].activeSelf);
        Assert.Contains(PlayerAnimator.GetFloat("AttackBlend"), ComboAttacks);
        Assert.True(tutorial.tutorialEnded);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void EnemyFacesThePlayerAndPunchesAfter3sIdle()
    {
        RingScene ring = Ring();
        // The enemy starts facing +x, away from the player, so the facing check below shows that
        // it turned.
        ring.enemy.transform.rotation = Quaternion.LookRotation(Vector3.right);
        RunUntil(() => playerAnimation.Share.hitOnPlayer, 3.1f);
        // The punch lands between 3 s and 3.1 s of game time, facing -z toward the player.
        Assert.InRange(Time.time, 3f, 3.1f);
        Assert.True(Vector3.Dot(ring.enemy.transform.forward, new Vector3(0, 0, -1)) > 0.99f);
        Assert.True(EnemyAnimator.GetBool("attack"));
        Assert.InRange(EnemyAnimator.GetFloat("AttackBlend"), 0f, 6f);
        Engine.Run(0.3f);
        Assert.True(PlayerAnimator.GetBool("impact"));
        playerAnimation.Share.DamageDone(false); // the contact frame
        // One enemy punch takes 5 from the player's 100.
        Assert.Equal(95f, GameConstants.playerLife);
        Assert.Empty(Engine.exceptions);
    }
}
