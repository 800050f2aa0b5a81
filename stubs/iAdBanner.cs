// Stand-in for the iAd banner plugin carried by the ad prefab: no ad service is reached. It keeps itself
// across levels and marks the banner as shown, as the plugin does once its banner is up.
using UnityEngine;

public class iAdBanner : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		PlayerPrefs.SetInt("_kiAdIsVisible", 1);
	}
}
