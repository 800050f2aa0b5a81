/*
 * The car script on the object "Car": each frame it turns Car_Controls' throttle, steer and brake into
 * the car's speed and heading and hands them to the Rigidbody. It keeps the start pose for
 * RePositionCar, and gameOver is shared with the timers and the lap rules.
 */
using UnityEngine;

[System.Serializable]
public class Car : MonoBehaviour
{
	[System.NonSerialized]
	public static bool gameOver;
	public float topSpeed = 30f;
	public float acceleration = 10f;
	public float brakeDeceleration = 25f;
	public float turnSpeed = 60f;

	private Car_Controls controls;
	private Vector3 startPosition;
	private Quaternion startRotation;
	private float speed;

	public virtual void Start() {
		gameOver = false;
		controls = GetComponent<Car_Controls>();
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public virtual void Update() {
		if (controls.isBreakApplied())
			speed = Mathf.MoveTowards(speed, 0, brakeDeceleration * Time.deltaTime);
		else
			speed = Mathf.MoveTowards(speed, controls.updateThrottle() * topSpeed, acceleration * Time.deltaTime);
		transform.Rotate(0, controls.updateSteer() * turnSpeed * Time.deltaTime * speed / topSpeed, 0);
		rigidbody.velocity = transform.forward * speed;
	}

	public virtual void FlipCar() {
		transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
	}

	public virtual void RePositionCar() {
		transform.position = startPosition;
		transform.rotation = startRotation;
		speed = 0;
		rigidbody.velocity = Vector3.zero;
	}
}
