using UnityEngine;

/// <summary>
/// The chair the player fights with. Sits on the player's collider object (tag "PlayerCollider").
/// </summary>
public class ChairController : MonoBehaviour
{
    public static ChairController _instance;

    /// <summary>
    /// Taken from this object when not set.
    /// </summary>
    public Collider colliderThis;
    public bool weaponAttackCompleted;
    public GameObject chair;
    public Vector3 holdPosition = new Vector3(0f, 1f, 0.5f);

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (colliderThis == null)
        {
            colliderThis = GetComponent<Collider>();
        }
    }

    public void AttackChairButtonCalled()
    {
        PutInHands();
    }

    /// <summary>
    /// The chair stays where it is, and the player has no weapon any more.
    /// </summary>
    public void DropChair()
    {
        if (chair != null)
        {
            chair.transform.SetParent(null);
        }
        GameConstants.weaponEnabled = false;
        GameConstants.canAttackWithWeapon = false;
    }

    /// <summary>
    /// A held chair goes to the fighter who came in.
    /// </summary>
    public void setHandsForChair()
    {
        if (GameConstants.weaponEnabled)
        {
            PutInHands();
        }
    }

    /// <summary>
    /// The fighter in the ring is the model the player's animator drives; switchPlayers points it
    /// at the incoming fighter.
    /// </summary>
    void PutInHands()
    {
        if (chair == null)
        {
            return;
        }
        chair.transform.SetParent(playerAnimation.Share.animator.transform);
        chair.transform.localPosition = holdPosition;
    }
}
