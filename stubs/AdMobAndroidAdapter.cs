// Stand-in for the AdMob Android ad banner plug-in (not the plug-in itself): it shows no ad and
// only keeps whether the banner would show.
using UnityEngine;

public class AdMobAndroidAdapter : MonoBehaviour
{
	public bool bannerShown;

	public void ShowBannerAd() { bannerShown = true; }
	public void DisableAd() { bannerShown = false; }
}
