/*
 * Turns the object toward a target every frame, either snapping with LookAt or easing by spherical
 * interpolation.
 */
using UnityEngine;
 [System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour {
	
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;

	
	 public virtual void  LateUpdate (){
		if (target) {
		if (smooth)
		{
			// Look at and dampen the rotation
			Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
			// With damping 6 at 60 fps, the factor is 0.1, so about a tenth of the remaining turn
			// is covered each frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
		}
		else
		{
			// Just lookat
			transform.LookAt(target);
		}
		
	}
	
	}
	
	 /// <summary>
	 /// Freezing the rigidbody's rotation stops physics from turning the object against the aim set
	 /// in LateUpdate.
	 /// </summary>
	 public virtual void  Start (){
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
}
