/*
 * Declares an empty state machine behaviour with no callbacks.
 */
using UnityEngine;

public class DeathEnemySMB : StateMachineBehaviour 
{}
