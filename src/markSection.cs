using UnityEngine;


/// <summary>
/// Holds one mark section's points, normal, tangent, intensity and index.
/// </summary>
public class markSection{
	public Vector3 pos;
	public Vector3 normal;
	public Vector4 tangent;
	public Vector3 posl;
	public Vector3 posr;
	public float intensity;
	public int lastIndex;
	
	public markSection(){
		pos = Vector3.zero;
		normal = Vector3.zero;
		tangent = Vector4.zero;
		posl = Vector3.zero;
		posr = Vector3.zero;
	}
}
