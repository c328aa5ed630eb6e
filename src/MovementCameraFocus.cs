using UnityEngine;

/// <summary>
/// The focus the movement camera follows (tag "MovementFocus").
/// </summary>
public class MovementCameraFocus : MonoBehaviour
{
    /// <summary>
    /// Moves the focus onto the fighter now in the ring, keeping its offset. switchPlayers points
    /// the player's animator at that fighter before calling this.
    /// </summary>
    public void setPlayerCamera()
    {
        transform.SetParent(playerAnimation.Share.animator.transform, false);
    }
}
