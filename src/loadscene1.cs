/*
 * Sets _kIpodControlOption to 0, waits three seconds and loads level index 2. A frame later it
 * collects garbage and destroys the Main Camera object and itself.
 */
using System;
using UnityEngine;

[Serializable]
public class loadscene1 : MonoBehaviour
{
    public System.Collections.IEnumerator Start()
    {
        PlayerPrefs.SetInt("_kIpodControlOption", 0);
        yield return new WaitForSeconds(3f);
        Application.LoadLevel(2);
        yield return null;
        GC.Collect();
        Destroy(GameObject.Find("Main Camera"));
        Destroy(gameObject);
    }
}
