/*
 * Each frame moves this object onto the target, lifts it by heightRaise, and sets its yaw to the
 * target's yaw plus 90 degrees.
 */
using UnityEngine;

[System.Serializable]
public class AIMapObj : MonoBehaviour
{
    public float heightRaise;
    public Transform target;

    Transform thisTransform;

    public AIMapObj()
    {
        heightRaise = 100f;
    }

    void Awake()
    {
        thisTransform = transform;
    }

    void Update()
    {
        // Target must be assigned before the first Update.
        thisTransform.position = target.position;

        //THIS DEALS WITH THE HEIGHT
        float hOffset = thisTransform.position.y + heightRaise;
        thisTransform.position = new Vector3(thisTransform.position.x, hOffset, thisTransform.position.z);

        //THIS DEALS WITH THE ROTATION
        float angleOffset = 90 + target.eulerAngles.y;
        // Only y changes, so a target yaw of 30 gives 120 while x and z rotation stay as they
        // were.
        Vector3 angleCopy = thisTransform.eulerAngles;
        angleCopy.y = angleOffset;
        thisTransform.eulerAngles = angleCopy;
    }
}
