/*
 * When this object collides with one named GameEndPlane, it calls FlipCar and then RePositionCar
 * on the Car object's Car script, and then resetOnFall on that object's TriggerDirectioncheck.
 */
using UnityEngine;
using System;

[Serializable]
public class ResetCarScript : MonoBehaviour {
	private Car carScript;
	// Use this for initialization
	public virtual void Start () {
		carScript = (Car) GameObject.Find("Car").GetComponent(typeof(Car));
	}
	
	public virtual void OnCollisionEnter (Collision theCollision) {
		
		if(theCollision.gameObject.name=="GameEndPlane")
		{
			//reset car
			ResetCar();
		}		
	}
	public virtual void ResetCar () {
		//call car-script function
		carScript.FlipCar();
		carScript.RePositionCar();
		GameObject.Find("Car").GetComponent<TriggerDirectioncheck>().resetOnFall();			
	}
}
