using UnityEngine;
using System;


/// <summary>
///   Used to point to the "finished line" on the track on the AI MODE
/// </summary>

[Serializable]
public class IndicatingArrowScript : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}

	// Update is called once per frame
	public virtual void Update () {
		Vector3 targetDir = TriggerDirectioncheck.triggerPosition.TransformDirection(Vector3.forward);
		Vector3 targetPosition = TriggerDirectioncheck.triggerPosition.position - transform.position;
		targetPosition.y = 0;
		transform.rotation = Quaternion.LookRotation(targetPosition,targetDir);
	}
}
