using UnityEngine;

/// <summary>
/// Places the player's walk target for a substitution and swaps the bench models.
/// </summary>
public class SubstitutePlayerManager : MonoBehaviour
{
    public static SubstitutePlayerManager instance;

    public GameObject subPositioner;
    public Transform benchPosition;
    public Transform entryPosition;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SetPositionForSub()
    {
        PlaceAt(benchPosition);
    }

    public void SetPositionForIncoming()
    {
        PlaceAt(entryPosition);
    }

    void PlaceAt(Transform spot)
    {
        subPositioner.transform.position = spot.position;
        subPositioner.transform.rotation = spot.rotation;
    }

    /// <summary>
    /// Called before CurrentActivePlayer changes: the fighter going out (CurrentActivePlayer)
    /// appears on the bench and the one coming in (SelectedSubstitute) leaves it.
    /// </summary>
    public void SubstitutePlayer()
    {
        LevelManager.instance.Player_Substitutes[GameConstants.CurrentActivePlayer - 1].SetActive(true);
        LevelManager.instance.Player_Substitutes[GameConstants.SelectedSubstitute - 1].SetActive(false);
    }
}
