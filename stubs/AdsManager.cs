// Stand-in for the ad service, which is not rebuilt here.
using UnityEngine;

public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;

	void Awake(){
		Instance = this;
	}

	public void ShowInterestial() => System.Console.WriteLine("Interstitial ad shown");
}
