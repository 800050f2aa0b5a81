using UnityEngine;
using System;

 

/// <summary>
///   Use to detect correct direction of the car while racing by casting ray(raycasting)
/// </summary>
[Serializable]
public class RaycastScript : MonoBehaviour {

	//use this script to detect correct direction
	
	// Update is called once per frame
	public virtual void Update () {
		
    	Debug.DrawRay(transform.position, transform.forward*100,Color.blue);
		RaycastHit hit=new RaycastHit();	
		if (Physics.Raycast (transform.position, transform.forward, out hit, 100)) 
		{
		if(hit.collider.gameObject.name==TriggerDirectioncheck.nextTriggerName)
		{
			GameObject go=GameObject.Find("WrongWayText");
			go.GetComponent<GUIText>().text=string.Empty;
		}
  		}
	}
}
