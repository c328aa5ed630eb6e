using UnityEngine;

/// <summary>
/// The pickup part of a weapon lying in the ring. LevelManager enables and disables it, and
/// AiMovement removes it from a weapon that is held.
/// </summary>
public class PickItemManager : MonoBehaviour
{
}
