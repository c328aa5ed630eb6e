using UnityEngine;

/// <summary>
/// The enemy team's state and life. Sits on the object tagged "OponentTeam", beside AiAnimation
/// and AiMovement.
/// </summary>
public class AiScript : MonoBehaviour
{
    public static AiScript instance;

    public enum EnemyState { idle, attack, impact }
    public static EnemyState currentState;

    public enum enemyState { idle, breathing }
    public static enemyState enemyCurrentState;

    public GameObject player;
    public bool canAutoRotate = true;
    public bool subStarted;
    public int totalSubs;
    public float timeForNextAttack;
    public float weaponDamage = 10f;

    bool isDead;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The active enemy's life drops, never below 0, and is stored for that fighter. At 0 the
    /// enemy dies once.
    /// </summary>
    public void LoseLife(float damage)
    {
        if (isDead)
        {
            return;
        }
        GameConstants.enemyLife = Mathf.Max(0f, GameConstants.enemyLife - damage);
        GameConstants.Enemies_Life[GameConstants.Enemy_CurrentActive - 1] = GameConstants.enemyLife;
        if (GameConstants.enemyLife <= 0)
        {
            isDead = true;
            AiAnimation.Share.Dead();
            AiAnimation.Share.playDeathAnimation();
        }
    }

    /// <summary>
    /// Takes the weapon AiMovement walked to and strikes with attack 7. The player takes the hit
    /// as an impact, idle again after 0.8 s, and DamageDone applies weaponDamage.
    /// </summary>
    public void AttackWithWeapon()
    {
        int attack = GameConstants.Attack_Simple[7];
        AiWeaponController._instance.AssignToHand(AiMovement._instance.weaponTarget.gameObject);
        currentState = EnemyState.attack;
        AiAnimation.Share.Hit(attack);
        AiAnimation.Share.StartCoroutine(AiAnimation.Share.WaitForAttack(0.8f));
        playerAnimation.Share.Impact(attack);
        playerAnimation.Share.waitingForImpact = true;
        playerAnimation.Share.StartCoroutine(playerAnimation.Share.WaitForImpact(0.8f));
        playerAnimation.Share.hitOnPlayer = true;
        playerAnimation.Share.causedDamage = weaponDamage;
    }
}
