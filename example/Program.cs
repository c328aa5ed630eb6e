// The start: does the engine's part. It builds the Menu scene, clicks Start match on the versus
// screen, and in the ring presses action buttons as the UI would, waits for the enemy's punch and
// fires the contact frames as the animations would.
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Engine.Reset();
        Scenes.RegisterGamePlay();
        MenuScene menu = Scenes.BuildMenu();
        Engine.Tick(5);
        Console.WriteLine("Versus screen: " + menu.versusScreen.GetComponent<SelectEnemyPlayerScript>().team2Name.text);
        menu.versusScreen.GetComponent<SelectEnemyPlayerScript>().startMatchButtonClicked();
        Console.WriteLine("Loaded level: " + Engine.loadedLevel);
        Engine.Run(0.2f);

        ActionSwipeListener hud = ActionSwipeListener.instance;
        Punch("jab or swipe", hud.Button_Jab_Cross);
        Punch("uppercut", hud.ButtonUpperCut_Left_Right);
        Punch("hook", hud.ButtonHook_Left_Right);
        Punch("double punch", hud.Button_DoublePunch);

        // The enemy throws its own punch after 3 s of both fighters idle.
        float end = Time.time + 5;
        while (!playerAnimation.Share.hitOnPlayer && Time.time < end)
        {
            Engine.Tick();
        }
        Console.WriteLine("Enemy punches: attack " + AiAnimation.Share.animator.GetFloat("AttackBlend"));
        Engine.Run(0.3f);
        playerAnimation.Share.DamageDone(false);

        Console.WriteLine("Enemy life: " + GameConstants.enemyLife);
        Console.WriteLine("Player life: " + GameConstants.playerLife);
        Animator animator = playerAnimation.Share.animator;
        foreach (string name in new string[] { "attack", "impact", "dodge", "death" })
        {
            Console.WriteLine("Player animator " + name + ": " + animator.GetBool(name));
        }
        foreach (string name in new string[] { "AttackBlend", "Walk", "Sprint" })
        {
            Console.WriteLine("Player animator " + name + ": " + animator.GetFloat(name));
        }
        Console.WriteLine("Exceptions: " + Engine.exceptions.Count);
        return Engine.exceptions.Count == 0 ? 0 : 1;
    }

    /// <summary>Presses a button, lets the impact land, fires the contact frame and waits out the cooldown.</summary>
    static void Punch(string name, Action press)
    {
        press();
        Console.WriteLine("Pressed " + name + ": attack " + playerAnimation.Share.animator.GetFloat("AttackBlend"));
        Engine.Run(0.3f);
        playerAnimation.Share.DamageDone(false);
        Console.WriteLine("Enemy life after the hit: " + GameConstants.enemyLife);
        Engine.Run(0.8f);
    }
}
