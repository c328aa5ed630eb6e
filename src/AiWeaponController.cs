using UnityEngine;

/// <summary>
/// Puts a weapon into the active enemy fighter's hand.
/// </summary>
public class AiWeaponController : MonoBehaviour
{
    public static AiWeaponController _instance;

    public GameObject weapon;
    public Vector3 holdPosition = new Vector3(0f, 1f, 0.5f);

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void AssignToHand(GameObject weapon)
    {
        this.weapon = weapon;
        PutInHands();
    }

    /// <summary>
    /// A held weapon goes to the enemy fighter who came in.
    /// </summary>
    public void setHandsForChair()
    {
        if (weapon != null)
        {
            PutInHands();
        }
    }

    /// <summary>
    /// The fighter in the ring is the model the enemy's animator drives; ManageSubstitute points
    /// it at the incoming fighter before Enemy_CurrentActive changes.
    /// </summary>
    void PutInHands()
    {
        weapon.transform.SetParent(AiAnimation.Share.animator.transform);
        weapon.transform.localPosition = holdPosition;
    }
}
