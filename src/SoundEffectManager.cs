using UnityEngine;

/// <summary>
/// The match's sound effects. Sits on the object tagged "SoundEffectManager", beside its
/// AudioSource; the fighters' scripts reach it through SendMessage.
/// </summary>
public class SoundEffectManager : MonoBehaviour
{
    public AudioClip playerDeathSound;

    public void playPlayerDeathSound()
    {
        if (GameConstants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(playerDeathSound);
        }
    }
}
