// Stand-in for the ad service (not the service itself): the component on the "UnityAds" object.
// No ad is ever shown; isReady reports the flag that the scene sets.
using UnityEngine;

public class UnityAds : MonoBehaviour {
	// Whether an ad is loaded; false unless the scene sets it.
	public bool adLoaded;

	public bool isReady () {
		return adLoaded;
	}
}
