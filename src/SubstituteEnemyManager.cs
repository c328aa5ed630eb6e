using UnityEngine;

/// <summary>
/// Places the enemy's walk target for a substitution and swaps the bench models.
/// </summary>
public class SubstituteEnemyManager : MonoBehaviour
{
    public static SubstituteEnemyManager instance;

    public GameObject enemySubPositioner;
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
        enemySubPositioner.transform.position = spot.position;
        enemySubPositioner.transform.rotation = spot.rotation;
    }

    /// <summary>
    /// Called before Enemy_CurrentActive changes: the fighter going out (Enemy_CurrentActive)
    /// appears on the bench and the one coming in (Enemy_SelectedSubstitute) leaves it.
    /// </summary>
    public void SubstitutePlayer()
    {
        LevelManager.instance.Enemy_Substitutes[GameConstants.Enemy_CurrentActive - 1].SetActive(true);
        LevelManager.instance.Enemy_Substitutes[GameConstants.Enemy_SelectedSubstitute - 1].SetActive(false);
    }
}
