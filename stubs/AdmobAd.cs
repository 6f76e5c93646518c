// A plain stand-in for the AdMob plugin, an ad service that is not rebuilt here: it shows no ad, it
// only writes the request with Debug.Log and counts the interstitials asked for.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd ();
	public int interstitials;

	public static AdmobAd Instance () { return instance; }

	public static void Reset () { instance = new AdmobAd (); }

	public void LoadInterstitialAd ()
	{
		interstitials++;
		Debug.Log ("AdmobAd.LoadInterstitialAd");
	}
}
