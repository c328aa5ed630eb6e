using UnityEngine;

public class ManagerConstants : MonoBehaviour {

	/// <summary>Tip the team manager shows on the next menu.</summary>
	public static string managerAdvice;
}
