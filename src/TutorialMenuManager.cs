using UnityEngine;

/// <summary>
/// Tracks the tutorial's steps. Sits beside ActionSwipeListener, which reports each step through
/// SendMessage.
/// </summary>
public class TutorialMenuManager : MonoBehaviour
{
    public static TutorialMenuManager instance;

    public bool tutorialEnded;
    public bool jabDone, kicksDone, cutPunchesDone, doublePunchDone, weaponAttackDone, switchDone, comboDone;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void JabPerformed()
    {
        jabDone = true;
        CheckEnded();
    }

    public void KicksPerformed()
    {
        kicksDone = true;
        CheckEnded();
    }

    public void CutPunchesPerformed()
    {
        cutPunchesDone = true;
        CheckEnded();
    }

    public void DoublePunchPerformed()
    {
        doublePunchDone = true;
        CheckEnded();
    }

    public void WeaponAttackPerformed()
    {
        weaponAttackDone = true;
        CheckEnded();
    }

    public void SwitchPerformed()
    {
        switchDone = true;
        CheckEnded();
    }

    public void ComboPerformed()
    {
        comboDone = true;
        CheckEnded();
    }

    /// <summary>
    /// The first press of a step: the step stays open until it is pressed again.
    /// </summary>
    public void PressAgain()
    {
    }

    void CheckEnded()
    {
        if (jabDone && kicksDone && cutPunchesDone && doublePunchDone && weaponAttackDone && switchDone && comboDone)
        {
            tutorialEnded = true;
        }
    }
}
