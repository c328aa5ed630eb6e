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
        // ChairController sits on the player's collider.
        bool reached = Vector3.Distance(ChairController._instance.transform.position, transform.position) < reachDistance;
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
