/*
 * Removes its own object half a second after it appears, the same delay used between sparks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spark_selfDestroy : MonoBehaviour
{
    public virtual IEnumerator Start() {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
