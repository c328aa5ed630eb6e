using UnityEngine;

/// <summary>
/// The pickup part of a weapon lying in the ring. LevelManager enables and disables it, and
/// AiMovement removes it from a weapon that is held.
/// </summary>
public class PickItemManager : MonoBehaviour
{
    public bool isTable;
    public float reachDistance = 1f;

    bool inReach;

    /// <summary>
    /// When the player's collider comes into reach, the weapon, if no fighter holds it, becomes the
    /// player's.
    /// </summary>
    void Update()
    {
        GameObject playerCollider = GameObject.FindGameObjectWithTag("PlayerCollider");
        bool reached = playerCollider != null && Vector3.Distance(playerCollider.transform.position, transform.position) < reachDistance;
        if (reached && !inReach && !IsHeld())
        {
            GameConstants.canAttackWithWeapon = true;
            GameConstants.isWeaponTable = isTable;
            ChairController._instance.chair = gameObject;
        }
        inReach = reached;
    }

    bool IsHeld()
    {
        return AiWeaponController._instance.weapon == gameObject || (GameConstants.weaponEnabled && ChairController._instance.chair == gameObject);
    }
}
