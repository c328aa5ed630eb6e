/*
 * Holds one static advice string that scripts share without needing an instance.
 */
using UnityEngine;

public class ManagerConstants : MonoBehaviour {

	public static string managerAdvice;
}
