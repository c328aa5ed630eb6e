using UnityEngine;

/// <summary>
/// The player fighter's attacks and blocks. Sits on the player's fighter object beside
/// playerAnimation.
/// </summary>
public class playerCombat : MonoBehaviour
{
    public enum myPlayerState { idle, attack, substitute }
    public static myPlayerState currentState;

    public enum playerState { offensive, defensive, breathing }
    public static playerState playerCurrentState;

    public bool canAct = true;
    public float attackDamage = 5f;
    public float comboStaminaGain = 10f;

    playerAnimation playerAnimationScript;

    void Awake()
    {
        playerAnimationScript = GetComponent<playerAnimation>();
    }

    /// <summary>
    /// Plays the attack and returns to idle after 0.8 s. The enemy takes it as an impact and is
    /// idle again after 0.8 s, DamageDone applies attackDamage, and the combo stamina grows up to
    /// 100.
    /// </summary>
    public void CallAttack(int attack)
    {
        currentState = myPlayerState.attack;
        playerAnimationScript.Attack(attack);
        playerAnimationScript.waitingForAttack = true;
        playerAnimationScript.StartCoroutine(playerAnimationScript.WaitForAttack(0.8f));

        AiAnimation.Share.Impact(attack);
        AiAnimation.Share.waitingForImpact = true;
        AiAnimation.Share.StartCoroutine(AiAnimation.Share.WaitForImpact(0.8f));
        playerAnimationScript.hitOnEnemy = true;
        playerAnimationScript.causedDamage = attackDamage;

        GameConstants.playerComboStamina = Mathf.Min(100f, GameConstants.playerComboStamina + comboStaminaGain);
    }

    public void CallDefense(string name)
    {
        playerAnimationScript.Defended(name);
    }
}
