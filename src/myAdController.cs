/*
 * Creates the iOS ad plugin prefab from the preferences that movieplayback writes. On the movie
 * player object, the prefab is created whenever _kIsPlayerAndroid is stored and is not 1.
 * Otherwise the object reads _kuseiAD and waits one frame. It then creates the prefab only if that
 * flag is on and no object named _MyAdAdapterPrefab(Clone) exists.
 */
using System;
using UnityEngine;

// Initializes correct AD plugin
[Serializable]
public class myAdController : MonoBehaviour
{
    private bool isAndroid;
    public Transform ios_plugin_prefab;	// plugin prefab
    public bool isMediaPlayerPrefab;	// is attached to the movieplayer object
    private bool useiAD;

    public System.Collections.IEnumerator Start()
    {
        if (isMediaPlayerPrefab)
            installMediaPlayerPrefab();
        else
        {
            // If _kuseiAD was never stored, checkToUseiAD leaves this false, so installAd creates
            // nothing.
            useiAD = false;
            checkToUseiAD();
            yield return null;
            installAd();
        }
    }

    public void installMediaPlayerPrefab()
    {
        // A missing _kIsPlayerAndroid key is handled like Android, and no prefab is created.
        if (!PlayerPrefs.HasKey("_kIsPlayerAndroid") || PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
            return;
        Instantiate(ios_plugin_prefab, Vector3.zero, Quaternion.identity);
    }

    public void checkToUseiAD()
    {
        if (PlayerPrefs.HasKey("_kuseiAD"))
        {
            if (PlayerPrefs.GetInt("_kuseiAD") == 1)
                useiAD = true;
            else
                useiAD = false;
        }
    }

    public void installAd()
    {
        // The name lookup stops a second copy from being created when an object with that clone
        // name is already in the scene.
        if (!PlayerPrefs.HasKey("_kIsPlayerAndroid") || PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1 || !useiAD || GameObject.Find("_MyAdAdapterPrefab(Clone)"))
            return;
        Instantiate(ios_plugin_prefab, Vector3.zero, Quaternion.identity);
    }
}
