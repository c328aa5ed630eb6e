using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the ring's objects for the other scripts and the camera state they share.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public enum GameCameraState { PLAYING, OWN_FOCUS, ENEMY_FOCUS, Movement_Focus }
    public static GameCameraState cameraState;

    public GameObject currentPlayer, player;
    public GameObject currentEnemy, enemySubstitutePlayer;
    public GameObject ringOrigin, ladder;

    // Fighter models and bench models, indexed by fighter number - 1.
    public List<GameObject> Players = new List<GameObject>();
    public List<GameObject> Enemies = new List<GameObject>();
    public List<GameObject> Player_Substitutes = new List<GameObject>();
    public List<GameObject> Enemy_Substitutes = new List<GameObject>();

    public List<GameObject> pickupItems = new List<GameObject>();

    public bool substitute;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Both fighters take the pin hold.
    /// </summary>
    public void Pin()
    {
        playerAnimation.Share.animator.SetBool("pin", true);
        AiAnimation.Share.animator.SetBool("pin", true);
    }

    public void Activate_PickupItems()
    {
        SetPickupItems(true);
    }

    public void Deactivate_PickupItems()
    {
        SetPickupItems(false);
    }

    /// <summary>
    /// A weapon whose PickItemManager was removed (one held by the enemy) is skipped.
    /// </summary>
    void SetPickupItems(bool active)
    {
        for (int i = 0; i < pickupItems.Count; i++)
        {
            if (pickupItems[i] == null)
            {
                continue;
            }
            PickItemManager pick = pickupItems[i].GetComponent<PickItemManager>();
            if (pick != null)
            {
                pick.enabled = active;
            }
        }
    }
}
