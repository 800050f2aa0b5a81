/*
 * Chase camera: each frame after movement it eases its yaw toward the target's heading and its
 * height toward a point above the target. It then places itself distance units behind along that
 * eased heading and faces the target.
 */
using UnityEngine;
 [System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {


	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	/// <summary>
	/// LateUpdate runs after every Update, so the target has already moved this frame.
	/// </summary>
	void  LateUpdate (){
		// Early out if we don't have a target
		if (!target)
			return;
			
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		// Each damping factor is multiplied by frame time: heightDamping 2 at 0.02 s per frame
		// closes 4% of the height gap each frame.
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
		// Only yaw goes into currentRotation, so this offset is horizontal; height is applied
		// separately below.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target	
		transform.LookAt (target);
	}
}
