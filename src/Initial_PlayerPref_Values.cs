/*
 * Seeds default steering, throttle and all-sounds preferences at start. Each key is written only
 * when it is missing, so values already saved are kept.
 */
using System;
using UnityEngine;

[Serializable]
public class Initial_PlayerPref_Values : MonoBehaviour
{
    public void Start()
    {
        if (!PlayerPrefs.HasKey("_kSteerOption"))
            PlayerPrefs.SetInt("_kSteerOption", 13);
        if (!PlayerPrefs.HasKey("_kThrottleOption"))
            PlayerPrefs.SetInt("_kThrottleOption", 23);
        if (!PlayerPrefs.HasKey("_kAllSoundsOption"))
            PlayerPrefs.SetInt("_kAllSoundsOption", 1);
    }
}
