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
    public float timeForNextAttack = 3;
    public float punchDamage = 5f;
    public float weaponDamage = 10f;
    public int rotSpeed = 5;

    bool isDead;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Faces the player, level, while canAutoRotate. Every timeForNextAttack seconds that both
    /// fighters spend idle and alive, with no substitution on either side, the enemy calls a simple
    /// attack.
    /// </summary>
    void Update()
    {
        if (isDead || GameConstants.enemyInSubstitute)
        {
            return;
        }
        if (canAutoRotate && player != null)
        {
            Vector3 playerDirection = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(playerDirection - transform.position), rotSpeed * Time.deltaTime);
        }
        if (currentState == EnemyState.idle && playerCombat.currentState == playerCombat.myPlayerState.idle && !GameConstants.isPlayerDead
            && !GameConstants.isSubsituted && !ActionSwipeListener.instance.isSubstitutionTriggered)
        {
            timeForNextAttack -= Time.deltaTime;
            if (timeForNextAttack <= 0)
            {
                CallTheAttack();
                timeForNextAttack = 3;
            }
        }
    }

    /// <summary>
    /// A random simple attack (7 is the weapon strike). A covered player defends it; otherwise the
    /// player takes it and DamageDone applies punchDamage.
    /// </summary>
    void CallTheAttack()
    {
        GameConstants.enemyCalledTheAttack = true;
        int attack = GameConstants.Attack_Simple[Random.Range(0, 7)];
        Strike(attack);
        if (playerAnimation.isCovered)
        {
            playerAnimation.totalPunchDefended++;
        }
        else
        {
            HitPlayer(attack, punchDamage);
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
    /// Takes the weapon AiMovement walked to and strikes with attack 7; DamageDone applies
    /// weaponDamage.
    /// </summary>
    public void AttackWithWeapon()
    {
        int attack = GameConstants.Attack_Simple[7];
        AiWeaponController._instance.AssignToHand(AiMovement._instance.weaponTarget.gameObject);
        Strike(attack);
        HitPlayer(attack, weaponDamage);
    }

    /// <summary>
    /// Plays the attack; the enemy is idle again after 0.8 s.
    /// </summary>
    void Strike(int attack)
    {
        currentState = EnemyState.attack;
        AiAnimation.Share.Hit(attack);
        AiAnimation.Share.StartCoroutine(AiAnimation.Share.WaitForAttack(0.8f));
    }

    /// <summary>
    /// The player takes the attack as an impact, idle again after 0.8 s, and DamageDone applies the
    /// damage at the contact frame.
    /// </summary>
    void HitPlayer(int attack, float damage)
    {
        playerAnimation.Share.Impact(attack);
        playerAnimation.Share.waitingForImpact = true;
        playerAnimation.Share.StartCoroutine(playerAnimation.Share.WaitForImpact(0.8f));
        playerAnimation.Share.hitOnPlayer = true;
        playerAnimation.Share.causedDamage = damage;
    }
}
