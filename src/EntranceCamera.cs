/*
 * Drives an entrance camera that follows behind and above a focus object, switching between the
 * player's focus and the enemy's focus according to LevelManager.cameraState. Start saves the
 * default distance and height and finds the player focus. Each LateUpdate first adjusts distance,
 * height and the rotation tween for the active side. The camera state then picks which transform
 * smoothFollow tracks. smoothFollow eases rotation and height by the damping factors and eases the
 * real offset toward the requested distance.
 */
using UnityEngine;

public class EntranceCamera : MonoBehaviour 
{
	public static EntranceCamera instance;
	public Transform target;
	private float timeSpan;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	private float countTimer = 100;
	public bool shouldTrack;
	public float Distance_2nd = -10;
	
	public Transform enemyPlayer;
	public Transform ownPlayer;
	public Transform centralPath;

	public bool isEnemyActive;

	public float defaultDistance;
	public float defaultHeight;
	
	public bool changeDistance;
	
	Vector3 toRotation;
	Vector3 fromRotation;

	void Start()
	{
		if(instance == null)
			instance = this;

		defaultDistance = distance;
		defaultHeight = height;

		// Reading transform from a null result throws if no object has this tag; the focus is then
		// turned to a local yaw of -170 before the first follow.
		target = GameObject.FindGameObjectWithTag("EntrancePlayerFocus").transform;
		target.transform.localEulerAngles = new Vector3(target.transform.localEulerAngles.x,-170,target.transform.localEulerAngles.z);
		ownPlayer = target.transform;
	}

	public void ChangeTheDistance()	{
		changeDistance = true;
	}
	void LateUpdate() 
	{

		if(!isEnemyActive)
		{
			if(target == null)
			{
				target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
			}
			if(changeDistance)
			{
				// While a distance change is requested, the focus tween is rewritten every frame
				// to swing from yaw 90 to yaw -110; otherwise distance and height snap back to the
				// values saved in Start.
				fromRotation = target.gameObject.GetComponent<TweenRotation>().from;
				toRotation = target.gameObject.GetComponent<TweenRotation>().to;
				
				fromRotation = new Vector3(fromRotation.x,90,fromRotation.z);
				toRotation = new Vector3(toRotation.x,-110,toRotation.z);
				
				target.gameObject.GetComponent<TweenRotation>().from = fromRotation;
				target.gameObject.GetComponent<TweenRotation>().to = toRotation;
				
				// Distance grows by 0.5 each frame until it reaches Distance_2nd; at the default
				// -10 it does not grow.
				if(distance < Distance_2nd)
				{
					distance+=0.5f;
					height+=0.02f;
				}
			}
			else
			{
				distance = defaultDistance;
				height = defaultHeight;
			}
		}
		else if(isEnemyActive)
		{
			if(enemyPlayer == null)
			{
				enemyPlayer = GameObject.FindGameObjectWithTag("EntranceEnemyFocus").transform;
			}
			if(changeDistance)
			{
				fromRotation = enemyPlayer.gameObject.GetComponent<TweenRotation>().from;
				toRotation = enemyPlayer.gameObject.GetComponent<TweenRotation>().to;
				
				fromRotation = new Vector3(fromRotation.x,90,fromRotation.z);
				toRotation = new Vector3(toRotation.x,-110,toRotation.z);
				
				enemyPlayer.gameObject.GetComponent<TweenRotation>().from = fromRotation;
				enemyPlayer.gameObject.GetComponent<TweenRotation>().to = toRotation;
				
				if(distance < Distance_2nd)
				{
					distance+=0.5f;
					height+=0.02f;
				}
			}
			else
			{
				distance = defaultDistance;
				height = defaultHeight;
			}
		}

		 switch (LevelManager.cameraState)	
		{
			// PLAYING only switches to OWN_FOCUS without moving the camera, so following begins on
			// the next frame.
			case LevelManager.GameCameraState.PLAYING:
				LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
				break;
			case LevelManager.GameCameraState.OWN_FOCUS:
				smoothFollow(target,distance,height,heightDamping,rotationDamping);
				break;
			case LevelManager.GameCameraState.ENEMY_FOCUS:
				if(enemyPlayer == null)
				{
					enemyPlayer = GameObject.FindGameObjectWithTag("EntranceEnemyFocus").transform;
				}
				if(enemyPlayer != null)
				{
					// The enemy is framed at a fixed distance of 4, whatever distance holds.
					smoothFollow(enemyPlayer,4,height,heightDamping,rotationDamping);
				}
				break;
		}
	}

	/// <summary>
	/// The parameters hide the fields of the same names, so only the values passed in are used.
	/// </summary>
	void smoothFollow(Transform target,float distance, float height, float heightDamping, float rotationDamping) 
	{
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;

		// timeSpan is the real offset and eases toward distance: it rises 5 per second when short,
		// falls 2 per second when more than 0.5 too long, and otherwise snaps to it. From 0 with
		// distance 10 it arrives in 2 s. Because timeSpan is kept across targets, a switch from 10
		// to the enemy's 4 takes about 3 s to close in.
		if(timeSpan < distance){
			timeSpan += Time.deltaTime*5;
		}
		else if(timeSpan > distance+0.5f){
			timeSpan -= Time.deltaTime*2;
		}
		else 
			timeSpan = distance;

		transform.position -= currentRotation * Vector3.forward * timeSpan;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

		// Always look at the target
		transform.LookAt (target, Vector3.up);
	}
}
