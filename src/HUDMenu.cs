using UnityEngine;

/// <summary>
/// The match HUD: combo circle, fighter faces and the on-screen joystick.
/// </summary>
public class HUDMenu : MonoBehaviour
{
    public static HUDMenu Share;

    public UISprite playerComboCircle;
    public UISprite ownFace1;
    public UISprite enemyFace1;
    /// <summary>
    /// Found by the "Joystick" tag when not set.
    /// </summary>
    public GameObject joystick;

    void Awake()
    {
        if (Share == null)
        {
            Share = this;
        }
    }

    void Start()
    {
        if (joystick == null)
        {
            joystick = GameObject.FindGameObjectWithTag("Joystick");
        }
    }

    void Update()
    {
        playerComboCircle.fillAmount = GameConstants.playerComboStamina / 100f;
    }

    public void ShowJoystick()
    {
        joystick.SetActive(true);
    }

    public void HideJoystick()
    {
        joystick.SetActive(false);
    }

    /// <summary>
    /// Shows the face of the enemy fighter coming in.
    /// </summary>
    public void UpdateEnemySubs()
    {
        enemyFace1.spriteName = "w_" + GameConstants.GetSelectedEnemy(GameConstants.Enemy_SelectedSubstitute - 1);
    }
}
