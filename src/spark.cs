/*
 * Spawns spark objects at the contact points while the car stays against a collider on layer 22 or
 * 23, and clears them by name once canDestroy is set, either from the collision handlers or every
 * frame in Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spark : MonoBehaviour
{
    public Transform SparkPrefab;
    private bool canDestroy;
    private Rigidbody thisRigidbody;
    private Transform thisTransform;
    private Vector3 car_relativeVelocity;

    public virtual void Start() {
        thisRigidbody = rigidbody;
        thisTransform = transform;
    }
    /// <summary>
    /// Unity starts this coroutine again on every physics step of contact, so several can run at
    /// once; on layer 22 each contact gets a spark half a second apart.
    /// </summary>
    public virtual IEnumerator OnCollisionStay(Collision collision) {
        canDestroy = false;
        if (collision.collider.gameObject.layer == 22) {
            for (var i = 0; i < collision.contacts.Length; ++ i) {
                Instantiate(SparkPrefab, collision.contacts[i].point, Quaternion.identity);
                yield return new WaitForSeconds(0.5f);
                canDestroy = true;
            }
        } else if (collision.collider.gameObject.layer == 23) {
            // Layer 23 sparks only when the car's local forward speed, cached in Update, is above
            // 15; at exactly 15 nothing spawns.
            if (!(car_relativeVelocity.z <= 15)) {
                for (var i = 0; i < collision.contacts.Length; ++ i) {
                    Instantiate(SparkPrefab, collision.contacts[i].point, Quaternion.identity);
                    canDestroy = true;
                }
            }
        }
    }
    public virtual void OnCollisionExit() {
        canDestroy = true;
        if (GameObject.Find("mySpark(Clone)"))
            Destroy(GameObject.Find("mySpark(Clone)"));
        if (GameObject.Find("mySpark"))
            Destroy(GameObject.Find("mySpark"));
        canDestroy = true;
    }
    public virtual void Update() {
        car_relativeVelocity = thisTransform.InverseTransformDirection(thisRigidbody.velocity);
        if (canDestroy) {
            if (GameObject.Find("mySpark(Clone)"))
                Destroy(GameObject.Find("mySpark(Clone)"));
            if (GameObject.Find("mySpark"))
                Destroy(GameObject.Find("mySpark"));
        }
    }
}
