using UnityEngine;

public class AdConstants : MonoBehaviour {

	public enum States {OnRewarded}
	/// <summary>
	/// A static field, so the state survives loading another scene.
	/// </summary>
	public static States currentState;
}
