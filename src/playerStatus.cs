using UnityEngine;

/// <summary>
/// The player's life. Sits on the player's fighter object.
/// </summary>
public class playerStatus : MonoBehaviour
{
    public static playerStatus instance;
    public GameObject enemy;

    bool isDead;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The active fighter's life drops, never below 0, and is stored for that fighter. At 0 the
    /// player dies once and stops moving.
    /// </summary>
    public void Damage(float damage)
    {
        if (isDead)
        {
            return;
        }
        GameConstants.playerLife = Mathf.Max(0f, GameConstants.playerLife - damage);
        GameConstants.Players_Life[GameConstants.CurrentActivePlayer - 1] = GameConstants.playerLife;
        if (GameConstants.playerLife <= 0)
        {
            isDead = true;
            GameConstants.isPlayerDead = true;
            playerAnimation.Share.Dead();
            playerMovement._instance.Dead();
        }
    }
}
