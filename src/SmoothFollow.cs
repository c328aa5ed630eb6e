/*
 * Keeps the camera a fixed distance behind the target's yaw and eases both the yaw and the height
 * toward the target, so the view lags smoothly instead of snapping.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	public Transform target;

	public bool shouldTrack = false;
	
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	/// <summary>
	/// LateUpdate runs after every Update, so the target has already moved this frame.
	/// </summary>
	void LateUpdate () {

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// The step is damping times frame time, so a rotationDamping of 3 at 60 frames per second
		// closes about 5% of the remaining angle each frame.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		transform.LookAt (target, Vector3.up);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
