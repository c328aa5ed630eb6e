using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resets the slider and the shared speed value to zero on start.
/// </summary>
public class UniformColorChange : MonoBehaviour {
	public UISlider speedSet;
	private Vector3 mPos;
	public static float speedVal=0;
	public GameObject playerShortColor;

	// Use this for initialization
	void Start () {
		speedSet.value = 0;
		speedVal = speedSet.value;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
