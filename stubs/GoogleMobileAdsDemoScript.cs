// Stand-in for the Google interstitial script (an ad service): no ads are served here, it only says
// what it would show.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial() => print("Google interstitial shows");
}
