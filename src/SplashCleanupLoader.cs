/*
 * Runs a garbage collection and waits one second. It then loads level index 2 and destroys the
 * Main Camera object and itself.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashCleanupLoader : MonoBehaviour
{
    public System.Collections.IEnumerator Start()
    {
        GC.Collect();
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(2);
        Destroy(GameObject.Find("Main Camera"));
        Destroy(gameObject);
    }
}
