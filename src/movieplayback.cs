/*
 * On wake it turns off keyboard autorotation and stores in _kIsPlayerAndroid whether the game runs
 * on Android. On start it stores in _kuseiAD whether the iAD plugin should be used, plays a
 * full-screen movie and loads level index 1. myAdController reads both of these preferences.
 */
using System;
using UnityEngine;

[Serializable]
public class movieplayback : MonoBehaviour
{
    public bool useiAD;

    private bool isAndroid;

    public void Awake()
    {
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            PlayerPrefs.SetInt("_kIsPlayerAndroid", 1);
            isAndroid = true;
        }
        else
        {
            isAndroid = false;
            PlayerPrefs.SetInt("_kIsPlayerAndroid", 0);
        }
    }

    public System.Collections.IEnumerator Start()
    {
        // On Android _kuseiAD is always stored as 0. On other platforms it follows the useiAD
        // inspector flag.
        if (isAndroid == false)
        {
            if (useiAD)
                PlayerPrefs.SetInt("_kuseiAD", 1);	// use iAD plugin to play ad
            else
                PlayerPrefs.SetInt("_kuseiAD", 0);
        }
        else
            PlayerPrefs.SetInt("_kuseiAD", 0);

        yield return new WaitForSeconds(0.8f);
        // CancelOnInput lets any input end the movie early, and AspectFit keeps the movie's
        // proportions within the screen.
        Handheld.PlayFullScreenMovie("dormetor_advert1.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
        yield return new WaitForSeconds(0.05f);

        Application.LoadLevel(1);
        Destroy(gameObject);	// destroy anyway
    }
}
