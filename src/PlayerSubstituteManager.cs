using UnityEngine;

/// <summary>
/// Starts the swap when the player, walking for a substitution (in the tutorial too), reaches the
/// chosen substitute, and ends the walk once the new fighter is active. Sits in the player's
/// children.
/// </summary>
public class PlayerSubstituteManager : MonoBehaviour
{
    /// <summary>
    /// Set while the swap runs; playerMovement stops walking while it is set.
    /// </summary>
    public bool isSubstitutionTriggered;
    public float reachDistance = 1f;

    void Update()
    {
        if (!isSubstitutionTriggered)
        {
            if (ActionSwipeListener.instance.isSubstitutionTriggered || GameConstants.inTutotialSubstitute)
            {
                GameObject sub = LevelManager.instance.Player_Substitutes[GameConstants.SelectedSubstitute - 1];
                if (Vector3.Distance(LevelManager.instance.currentPlayer.transform.position, sub.transform.position) < reachDistance)
                {
                    // The tutorial's walk ends here. The tutorial never makes the new fighter
                    // active, so only the swap outside it is held until that happens.
                    isSubstitutionTriggered = ActionSwipeListener.instance.isSubstitutionTriggered;
                    GameConstants.inTutotialSubstitute = false;
                    ActionSwipeListener.instance.StartCoroutine(ActionSwipeListener.instance.switchPlayers());
                }
            }
        }
        else if (GameConstants.CurrentActivePlayer == GameConstants.SelectedSubstitute && !LevelManager.instance.substitute)
        {
            // resetSubstitutions has made the new fighter active and handed control back.
            isSubstitutionTriggered = false;
            ActionSwipeListener.instance.isSubstitutionTriggered = false;
        }
    }
}
