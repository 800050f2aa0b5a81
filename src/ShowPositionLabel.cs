/*
 * Keeps this object 3 units above target and turned toward the main camera about the vertical axis
 * only.
 */
using UnityEngine;

public class ShowPositionLabel : MonoBehaviour
{
	public Transform target;
	
	private Transform thisTransform;
	private Transform mainCamera;
	
	public void Awake ()
	{
		thisTransform = transform;
		mainCamera = Camera.main.transform;
	}
	
	public void Update ()
	{
		thisTransform.position = new Vector3(target.position.x, target.position.y+ 3, target.position.z);
		thisTransform.LookAt(mainCamera);
		
		// Clearing x and z tilt keeps it upright whatever the camera height.
		Vector3 angles0 = thisTransform.eulerAngles;
		angles0.x = 0;
		thisTransform.eulerAngles = angles0;
		Vector3 angles1 = thisTransform.eulerAngles;
		angles1.z = 0;
		thisTransform.eulerAngles = angles1;
	}
}
